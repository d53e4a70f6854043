/*
 * Drives a meter over a serial link at 2400 baud, 8 data bits, even parity and one stop bit.
 * Button handlers build 7-byte command frames or a 25-byte configuration frame and write them to
 * the shared static port. Port_DataReceived1 runs on the serial port's thread, joins incoming
 * chunks in PortRecevidPkg and routes them by state. Version and configuration replies are decoded
 * at once, while a complete measurement report is copied into Meter_ReportBuff and flagged. A 10
 * ms timer, started on connect, polls that flag, decodes the report on the UI thread, fills the
 * Data boxes and, when Data Save is ticked, appends a CSV row. Flag_ReadVersion and
 * Flag_ReadConfig are set when a request goes out and decide how the receive handler reads the
 * next acknowledge byte.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Drawing;
using System.IO;


namespace UFC_GUI
{
    public partial class Mainform : Form
    {        
        /// <summary>
        /// Command codes placed in byte 3 of every outgoing frame. SendCmd also adds the code into
        /// its one-byte checksum.
        /// </summary>
        const int OPCODE_CLEAR_VOLUME = 90;
        const int OPCODE_READ_SENSOR = 91;
        const int OPCODE_MODE_SWITCH = 92;
        const int OPCODE_RESET = 93;
        const int OPCODE_READ_VER = 94;
        const int OPCODE_PULSE = 95;
        const int OPCODE_CONFIG = 96;

        /// <summary>
        /// Reply start byte for version and configuration answers. Port_DataReceived1 routes it by
        /// whichever request flag is pending.
        /// </summary>
        const int OPCODE_BACK_ACK = 229;


        /// <summary>
        /// Fixed bytes of every outgoing frame: two header bytes, then the start byte, and the stop
        /// byte as the last byte.
        /// </summary>
        const int CMD_HEAD_FIRST = 254;                               //收发数据帧头
        const int CMD_HEAD_SECOND = 254;                               //收发数据帧头
        const int CMD_START = 17;                               //发送数据帧起始字节
        const int CMD_STOP = 22;                                //发送数据结束字节

        /// <summary>
        /// Every measurement report begins with Pkg_Head_1. The next byte picks one of the three
        /// Report tags, which sets the report type and its total length in Port_DataReceived1.
        /// </summary>
        const int Pkg_Head_1 = 60;                              //收数据帧头
        const int Pkg_Head_Report_1=150;                        //下传数据
        const int Pkg_Head_Report_2=50;                         //采集数据
        const int Pkg_Head_Report_3=100;                        //实时数据
        /// <summary>
        /// Field tags checked inside a report by DataParserTimer_Process before each value is read.
        /// </summary>
        const int Pkg_Head_RealTime_Flow =11;                   //实时流量
        const int Pkg_Head_Amp_Up = 12;                         //幅值上限0x0C 
        const int Pkg_Head_Temperature = 13;                    //温度0x0D

        /// <summary>
        /// Values decoded from the latest report. UpdateSysInfor shows them and the CSV row uses
        /// them, so they keep their old values when a report is rejected part way through.
        /// </summary>
        double Pkg_Volume_Positive;
        double Pkg_Flow;
        double Pkg_Temp;
        double Pkg_Amp;
        ulong Pkg_DevID;
        ushort Pkg_MeterStatus;
        string Pkg_VerID;

        /// <summary>
        /// Sent as 16-bit little-endian pairs in the config frame and overwritten by
        /// Parser_ConfigPkg from the meter's reply.
        /// </summary>
        ushort Set_Q3_Error;
        ushort Set_Q2_Error;
        ushort Set_Q1_Error;

        /// <summary>
        /// Created on each connect and set to null on disconnect or close. The form checks it for
        /// null before stopping it.
        /// </summary>
        private System.Timers.Timer ParserTimer = null;


        /// <summary>
        /// Holds a writer that is closed after each row. Only its null state is tested, to decide
        /// whether CreateLogFile must run again.
        /// </summary>
        private System.IO.StreamWriter LogFile;
        private string LogFileName;

        /// <summary>
        /// Built fresh for each report: the time of day, then the CSV fields.
        /// </summary>
        string SaveLog = "";
        /// <summary>
        /// Combo index, 0 or 1, sent as the data byte of the mode-switch command.
        /// </summary>
        byte SensorMode = 0;
        
        /// <summary>
        /// Set from the report tag when a report starts (1, 2 or 3, with total lengths 39, 32 or
        /// 23). Both stay in place while later chunks of the same frame arrive.
        /// </summary>
        byte Pkg_DataType = 0;                      //数据包数据类型
        byte Pkg_Define_Len = 0;                    //数据包定义长度
        /// <summary>
        /// Number of valid bytes in PortRecevidPkg. Setting it to 0 drops whatever partial frame is
        /// held.
        /// </summary>
        int PortRecevidLen = 0;                     //接收数据包长度缓存
        byte[] PortRecevidPkg = new byte[200];      //串口接收数据缓存
    

        /// <summary>
        /// Hand-off between the serial thread and the timer. [0] is the report type, [1] is 1 while
        /// a report waits, [2] is unused, and the payload starts at [3].
        /// </summary>
        byte[] Meter_ReportBuff = new byte[100];        //是否收到报文

        /// <summary>
        /// Shared by SendCmd and SendConfigCmd; each call rewrites the bytes it sends before
        /// writing them.
        /// </summary>
        byte[] CmdSendData = new byte[180];                 //发送数据缓存
        /// <summary>
        /// The Read flag means a request is out and no ACK byte has come yet. The plain flag means
        /// the ACK came and further chunks belong to that reply.
        /// </summary>
        bool Flag_Version = false;
        bool Flag_ReadVersion = false;
        
        /// <summary>
        /// Time stored as decimal HHMM, e.g. 1230, and sent as two BCD bytes by SendConfigCmd.
        /// </summary>
        ushort ShiftTime = 0;
        byte ShiftDir = 0;

        /// <summary>
        /// Frequency sent in the config frame: 1, 2 or 4 from the combo, or 0 from the read and
        /// reset handlers.
        /// </summary>
        byte Set_Frequency = 1;
        byte Default_Config = 0;
        /// <summary>
        /// Start flow in the units typed in the box. SendConfigCmd multiplies it by 10 before
        /// packing it as BCD.
        /// </summary>
        double Set_StartFlow = 1.2f;

        bool Flag_ReadConfig = false;
        bool Flag_Config = false;

        /// <summary>
        /// Static, so a single port object is shared. It is created only once, by Load_ComPort,
        /// with the form's component container.
        /// </summary>
        static System.IO.Ports.SerialPort Port1;

        private System.ComponentModel.IContainer components = null;

        public Mainform()
        {
            InitializeComponent();

            // Needs the controls from InitializeComponent to exist first, because it sets combo
            // indexes and fills the port list.
            InitSystemParamter();            
        }

         private void Mainform_FormClosing(object sender, FormClosingEventArgs e)
         {
             // The timer is stopped first so that no new parse is queued while the port and log
             // are shut down.
             if (ParserTimer != null)
             {
                 ParserTimer.Stop();
                 ParserTimer.Enabled = false;
                 ParserTimer = null;
             }

             // Runs UI messages still in the queue, such as parses already posted by BeginInvoke,
             // before the port closes.
             Application.DoEvents();

             if (Port1.IsOpen)
             {
                 Port1.Close();                
             }            

             if (LogFile != null)
             {
                 LogFile.Close();
                 LogFile = null;
             }         
         }
        private void InitSystemParamter()
        {
            PortRecevidLen = 0;            
            // Index 0 for both combos: mode byte 0 and frequency 1 Hz (2^0) until the user picks
            // something else.
            SensorMode_comboBox.SelectedIndex = 0;
            Frequency_comboBox.SelectedIndex = 0;
            
            Load_ComPort();            
        }

        private void InitParserTimer()
        {
            // A System.Timers.Timer fires on a pool thread. DataParserTimer_Process moves the work
            // to the UI thread itself.
            ParserTimer = new System.Timers.Timer();
            ParserTimer.Elapsed += new System.Timers.ElapsedEventHandler(DataParserTimer_Process);
            // Polls every 10 ms. At 2400 baud a 39-byte report takes far longer than that to
            // arrive, so each report is picked up well before the next one.
            ParserTimer.Interval = 10;
            ParserTimer.Enabled = true;
           
        }

        private void DataParserTimer_Process(Object source, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a pool thread. The parse is moved to the UI
            // thread because it writes controls and reads the check box. A report whose digits are
            // not decimal is dropped, as one with a wrong tag is.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => { try { DataParserTimer_Process(source, e); } catch (FormatException) { UpdateInfor("1"); } }));
                return;
            }

            int i;

            // The parse begins at [3], past the type byte, the ready flag and the unused slot.
            i=3;
                
            
            if(Meter_ReportBuff[1]== 1)
            {
                // The flag is cleared before decoding, so a rejected report is not retried on the
                // next tick.
                Meter_ReportBuff[1]=0;

                 
                // Keeps only the time part after the space, e.g. "14:03:22:1234", as the first CSV
                // column.
                SaveLog = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff").Split(' ')[1] + ",";

                if (Meter_ReportBuff[0] == 1 || Meter_ReportBuff[0] == 2)
                {
                    // Types 1 and 2 carry a five-byte ID in BCD, low byte first. Each byte is
                    // printed as two hex digits and the pairs are reversed: bytes 78 56 34 12 00
                    // give "0012345678", parsed as decimal 12345678.
                    string ReadIDValue = Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2");
                    ReadIDValue = ReadIDValue.Substring(8, 2) + ReadIDValue.Substring(6, 2) + ReadIDValue.Substring(4, 2) + ReadIDValue.Substring(2, 2) + ReadIDValue.Substring(0, 2);
                    Pkg_DevID = Convert.ToUInt64(ReadIDValue);
                    // One byte after the ID is skipped unread.
                    i++;
                }

                byte Headtag = Meter_ReportBuff[i++];
                if (Headtag != 0x0a && Headtag != 0x1a)
                {
                    UpdateInfor("1");
                    return;
                }

                // Six BCD bytes, low first, reversed into twelve decimal digits. Tag 0x0a divides
                // the result by 1000, so digits 000000012345 give 12.345, while tag 0x1a keeps the
                // raw number.
                string ReadVolume = Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") +
                Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2");

                ReadVolume = ReadVolume.Substring(10, 2) + ReadVolume.Substring(8, 2) + ReadVolume.Substring(6, 2) + ReadVolume.Substring(4, 2) + ReadVolume.Substring(2, 2) + ReadVolume.Substring(0, 2);
                Pkg_Volume_Positive = Convert.ToDouble(ReadVolume);
                if (Headtag == 0x0a)
                {
                        Pkg_Volume_Positive /= 1000; 
                }


                //reverse volumn
                if (Meter_ReportBuff[0] == 1)
                {
                   
                    // Only type 1 carries this second volume field. Its tag is checked and its six
                    // bytes are stepped over without being stored.
                    Headtag = Meter_ReportBuff[i++];
                    if (Headtag != 0x0E && Headtag != 0x1E)
                    {
                        UpdateInfor("1");
                        return;
                    }
                    
                    i++;
                    i++;
                    i++;
                    i++;
                    i++;
                    i++;
                }

                //Flow Get
                Headtag = Meter_ReportBuff[i++];
                if (Headtag != Pkg_Head_RealTime_Flow)
                {
                    UpdateInfor("1");
                    return;
                }

                // Four BCD bytes, low first, read as hundredths: bytes 34 12 00 00 give
                // "00001234", i.e. 12.34.
                string ReadFlow = Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2");
                ReadFlow = ReadFlow.Substring(6, 2) + ReadFlow.Substring(4, 2) + ReadFlow.Substring(2, 2) + ReadFlow.Substring(0, 2);
                Pkg_Flow = Convert.ToDouble(ReadFlow);
                Pkg_Flow /=100;

                //有方向
                Headtag = Meter_ReportBuff[i++];
                // The byte after the flow is a direction marker. 0x80 makes the flow negative, and
                // any other value leaves it positive.
                if (Headtag == 0x80)
                {
                    Pkg_Flow *= (-1);
                }


                //Amp
                if(Meter_ReportBuff[0] == 1 || Meter_ReportBuff[0] == 2 )
                {
                    // Types 1 and 2 carry a two-byte BCD value after tag 0x0C. A reading of 9999
                    // is stored as 0.
                    Headtag = Meter_ReportBuff[i++];
                    if (Headtag != Pkg_Head_Amp_Up)
                    {
                        UpdateInfor("1");
                        return;
                    }

                    string ReadAmp = Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2");
                    Pkg_Amp = Convert.ToDouble(ReadAmp.Substring(2, 2) + ReadAmp.Substring(0, 2));
                    if (Pkg_Amp == 9999)
                    {
                        Pkg_Amp = 0;
                    }
                }


               //Temperature
                Headtag = Meter_ReportBuff[i++];
                if (Headtag != Pkg_Head_Temperature)
                {
                    UpdateInfor("1");
                    return;
                }

                // Three BCD bytes in hundredths: bytes 50 23 00 give 23.50.
                string ReadTemp = Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2") + Meter_ReportBuff[i++].ToString("X2");
                ReadTemp = ReadTemp.Substring(4, 2) + ReadTemp.Substring(2, 2) + ReadTemp.Substring(0, 2);
                Pkg_Temp = Convert.ToDouble(ReadTemp);
                Pkg_Temp /= 100;

                // The status is plain binary, low byte first, not BCD. UpdateSysInfor lights
                // Status_button red whenever it is non-zero.
                Pkg_MeterStatus = (ushort)(Meter_ReportBuff[i++] + (Meter_ReportBuff[i++] << 8));


                // Green light for a fully decoded report. UpdateSysInfor then copies every decoded
                // value into the Data boxes.
                UpdateInfor("2");
                UpdateSysInfor("");
                
                //Date Save          
                if (SaveAllData_checkBox.Checked)
                {
                    // Row order matches the header written by CreateLogFile: time, ID, volume,
                    // flow, temperature, status.
                    SaveLog = SaveLog + Pkg_DevID.ToString() + "," + Pkg_Volume_Positive.ToString("F3") + "," + Pkg_Flow.ToString("F3") + "," + Pkg_Temp.ToString("F1")+",0x"+ Pkg_MeterStatus.ToString("X8");

                    // A new file is made after each disconnect, which nulls LogFile, or when the
                    // current file has been deleted.
                    if ((LogFile == null) || !System.IO.File.Exists(LogFileName))
                    {
                        CreateLogFile();
                    }
                    // The file is reopened for each row and closed right after, so nothing stays
                    // buffered between reports.
                    LogFile = System.IO.File.AppendText(LogFileName);

                    LogFile.WriteLine(SaveLog);
                    LogFile.Close();
                }
                                                  
            }  

        }

        private void Load_ComPort()
        {
            string deviceName = "";
            string[] portNames = System.IO.Ports.SerialPort.GetPortNames();

            // Index 0 is always "Unused", which ComLink_button_Click rejects. Real ports follow it
            // in the order GetPortNames returns them.
            SelCom_comboBox.Items.Clear();
            SelCom_comboBox.Items.Add("Unused");
            foreach (string port in portNames)
            {
                // Names longer than five characters keep only their first five.
                if (port.Length > 5) deviceName = port.Substring(0, 5);
                else deviceName = port;

                SelCom_comboBox.Items.Add(deviceName);
            }

            SelCom_comboBox.SelectedIndex = 0;

            // The port is built only once, because it is static; a later call refreshes the list
            // only. Its name, speed and threshold are all set again on connect.
            if (Port1 == null)
            {
                Port1 = new System.IO.Ports.SerialPort(this.components);
                Port1.BaudRate = 2400;                
                Port1.PortName = "X";
                Port1.ReceivedBytesThreshold = 100;                

                Port1.DataReceived += Port_DataReceived1;
            }
        }

        private void ComLink_button_Click(object sender, EventArgs e)
        {
            // The button caption holds the connection state: "Connect" means closed.
            if (ComLink_button.Text == "Connect")
            {
                PortRecevidLen = 0;
                try
                {
                    if (SelCom_comboBox.SelectedItem.ToString() != "Unused")
                    {
                        if (Port1.IsOpen)
                        {
                            Port1.Close();                            
                        }

                        Port1.PortName = SelCom_comboBox.SelectedItem.ToString();
                        Port1.BaudRate = 2400;                        
                        Port1.DataBits = 8;
                        Port1.Parity = System.IO.Ports.Parity.Even;
                        Port1.StopBits = System.IO.Ports.StopBits.One;
                        // A threshold of 1 raises DataReceived for every byte that arrives, so a
                        // frame usually comes in several chunks, which the receive handler joins.
                        Port1.ReceivedBytesThreshold = 1;
                        Port1.Open();

                        // The two read buttons stay disabled here. Only a mode switch with a
                        // non-zero mode enables them.
                        ComLink_button.Text = "Disconnect";
                        ClearVolume_button.Enabled = true;                        
                        ModeSwitch_button.Enabled = true;
                        SensorMode_comboBox.Enabled = true;
                        Reset_button.Enabled = true;
                        InquireVer_button.Enabled = true;
                        Config_groupBox.Enabled = true;

                        // A new timer is made on each connect. The disconnect branch stops the old
                        // one and sets it to null, so two timers never poll at once.
                        InitParserTimer();
                      
                    }
                    else
                    {
                        MessageBox.Show("Error:Please Select the Com Port"); return;
                    }
                }catch
                {
                    MessageBox.Show("Error!!" + SelCom_comboBox.SelectedItem.ToString()+" Cann't Open");                    
                }
               
            }
            else
            {
                // Lets queued UI work finish before the port closes.
                Application.DoEvents();

                if (Port1.IsOpen)
                {
                    Port1.Close();                
                }
                
                ClearVolume_button.Enabled = false;
                ReadSensor_button.Enabled = false;                
                ReadWithOutID_button.Enabled = false;
                ModeSwitch_button.Enabled = false;
                SensorMode_comboBox.Enabled = false;
                Reset_button.Enabled = false;
                Config_groupBox.Enabled = false;
                InquireVer_button.Enabled = false;

                ComLink_button.Text = "Connect";

              
                if (ParserTimer != null)
                {
                    ParserTimer.Stop();
                    ParserTimer.Enabled = false;
                    ParserTimer = null;                   
                }

                if (LogFile != null)
                {
                    LogFile.Close();
                    LogFile = null;                   
                }
                // Clearing the buffer length and all four reply flags makes the next connect start
                // without half-received replies.
                PortRecevidLen = 0;
                Flag_Version = false;
                Flag_ReadVersion = false;
                Flag_ReadConfig = false;
                Flag_Config = false;
            }
        }

        private void Port_DataReceived1(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Any arrival turns the port light white. It goes green only once a report
                // decodes, and red when a report is rejected.
                UpdateInfor("0");

                if (Port1.BytesToRead <= 0)
                {
                    return;
                }

                byte[] readBuffer = new byte[Port1.BytesToRead];
                Port1.Read(readBuffer, 0, readBuffer.Length);

                // A lone ACK byte: it is kept as byte 0 and the pending request flag is turned
                // into its receiving flag, so the following chunks are appended.
                if (readBuffer.Length == 1 && readBuffer[0] == OPCODE_BACK_ACK)
                {
                    if (Flag_ReadVersion)
                    {
                        Flag_ReadVersion = false;
                        Flag_Version = true;
                        PortRecevidPkg[0] = readBuffer[0];
                        PortRecevidLen = 1;                        
                    }
                    else if(Flag_ReadConfig)
                    {
                        Flag_ReadConfig = false;
                        Flag_Config = true;
                        PortRecevidPkg[0] = readBuffer[0];
                        PortRecevidLen = 1;
                    }
                    else
                    {
                        PortRecevidLen = 0;
                    }
                    
                }
                else if (readBuffer.Length == 1 && readBuffer[0] == Pkg_Head_1)
                {
                    PortRecevidPkg[0] = readBuffer[0];
                    PortRecevidLen = 1;
                }
                else if (readBuffer.Length > 1 && readBuffer[0] == OPCODE_BACK_ACK)
                {
                    if (Flag_ReadVersion)
                    {
                        Flag_ReadVersion = false;
                        Flag_Version = true;

                        for (int i = 0; i < readBuffer.Length; i++)
                        {
                            PortRecevidPkg[i] = readBuffer[i];
                        }

                        PortRecevidLen = readBuffer.Length;

                        // The version sits in bytes 1 to 4, printed as hex with byte 4 first: 229
                        // 01 02 03 04 gives "04030201". More than six bytes must have arrived.
                        if (PortRecevidLen > 6)
                        {
                            Pkg_VerID = PortRecevidPkg[4].ToString("X2") + PortRecevidPkg[3].ToString("X2") + PortRecevidPkg[2].ToString("X2") + PortRecevidPkg[1].ToString("X2");
                            UpdateControlText(Pkg_VerID);
                            PortRecevidLen = 0;
                            Flag_Version = false;
                        }
                    }
                    else if(Flag_ReadConfig && readBuffer[1] == 0xa0)
                    {
                        Flag_ReadConfig = false;
                        Flag_Config = true;

                        for (int i = 0; i < readBuffer.Length; i++)
                        {
                            PortRecevidPkg[i] = readBuffer[i];
                        }

                        PortRecevidLen = readBuffer.Length;

                        if (PortRecevidLen > 21)
                        {
                            Parser_ConfigPkg(PortRecevidPkg);
                            PortRecevidLen = 0;
                            Flag_Config = false;
                        }
                    }
                    
                }                
                else if (Flag_Version)
                {
                    Flag_ReadVersion= false;
                    for (int i = 0; i < readBuffer.Length; i++)
                    {
                        PortRecevidPkg[PortRecevidLen + i] = readBuffer[i];
                    }

                    PortRecevidLen += readBuffer.Length;

                    if (PortRecevidLen > 6)
                    {
                        Pkg_VerID = PortRecevidPkg[4].ToString("X2") + PortRecevidPkg[3].ToString("X2") + PortRecevidPkg[2].ToString("X2") + PortRecevidPkg[1].ToString("X2");
                        UpdateControlText(Pkg_VerID);
                        PortRecevidLen = 0;
                        Flag_Version = false;
                    }
                }
                else if(Flag_Config)
                {
                    Flag_ReadConfig = false;
                    for (int i = 0; i < readBuffer.Length; i++)
                    {
                        PortRecevidPkg[PortRecevidLen + i] = readBuffer[i];
                    }

                    PortRecevidLen += readBuffer.Length;

                    if (PortRecevidLen > 21)
                    {
                        Parser_ConfigPkg(PortRecevidPkg);
                        PortRecevidLen = 0;
                        Flag_Config = false;
                    }
                }
                else
                {
                    // A chunk that begins with both the header and a report tag starts a new
                    // frame, dropping any earlier partial one.
                    if (readBuffer.Length > 1 && readBuffer[0] == Pkg_Head_1 && ((readBuffer[1] == Pkg_Head_Report_1) || (readBuffer[1] == Pkg_Head_Report_2) || (readBuffer[1] == Pkg_Head_Report_3)))
                    {                        
                        //完整性检测
                        if (readBuffer[1] == Pkg_Head_Report_1)
                        {
                            Pkg_DataType = 1;
                            Pkg_Define_Len = 39;
                        }
                        else if (readBuffer[1] == Pkg_Head_Report_2)
                        {
                            Pkg_DataType = 2;
                            Pkg_Define_Len = 32;
                        }
                        else
                        {
                            Pkg_DataType = 3;
                            Pkg_Define_Len = 23;
                        }

                        for (int i = 0; i < readBuffer.Length; i++)
                        {
                            PortRecevidPkg[i] = readBuffer[i];
                        }

                        PortRecevidLen = readBuffer.Length;
                        // A chunk shorter than the declared length waits for more. A longer one
                        // falls through and only the first Pkg_Define_Len bytes are used.
                        if (PortRecevidLen < Pkg_Define_Len)
                        {
                            return;
                        }

                    }
                    else if (PortRecevidLen == 1 && PortRecevidPkg[0] == Pkg_Head_1 && ((readBuffer[0] == Pkg_Head_Report_3) || (readBuffer[0] == Pkg_Head_Report_2) || (readBuffer[0] == Pkg_Head_Report_1)))
                    {                        
                        //完整性检测
                        if (readBuffer[0] == Pkg_Head_Report_1)
                        {
                            Pkg_DataType = 1;
                            Pkg_Define_Len = 39;
                        }
                        else if (readBuffer[0] == Pkg_Head_Report_2)
                        {
                            Pkg_DataType = 2;
                            Pkg_Define_Len = 32;
                        }
                        else
                        {
                            Pkg_DataType = 3;
                            Pkg_Define_Len = 23;
                        }

                        for (int i = 0; i < readBuffer.Length; i++)
                        {
                            PortRecevidPkg[i+1] = readBuffer[i];
                        }

                        PortRecevidLen = readBuffer.Length + 1;
                        if (PortRecevidLen < Pkg_Define_Len)
                        {
                            return;
                        }
                    }
                    else if (PortRecevidLen > 1)
                    {
                        // A frame that would pass the end of PortRecevidPkg is discarded.
                        if (PortRecevidLen + readBuffer.Length > PortRecevidPkg.Length)
                        {
                            PortRecevidLen = 0;
                            return;
                        }

                        for (int i = 0; i < readBuffer.Length; i++)
                        {
                            PortRecevidPkg[PortRecevidLen++] = readBuffer[i];
                        }

                        // A frame completes once the running length reaches Pkg_Define_Len; bytes
                        // past it are dropped.
                        if(PortRecevidLen < Pkg_Define_Len)
                        {
                            return;
                        }
                    }
                    else
                    {
                        PortRecevidLen = 0;
                        return;
                    }                    
                    // The type is stored first. The flag in [1] tells the timer that a new report
                    // is waiting, so it is set only once the payload is copied.
                    Meter_ReportBuff[0] = Pkg_DataType;

                    // Copies frame bytes 2 to Pkg_Define_Len-3, leaving out the header, the tag
                    // and the last two bytes. For type 3 (23 bytes) that is 19 bytes into [3..21].
                    for (int i = 2; i < Pkg_Define_Len - 2; i++)
                    {
                        Meter_ReportBuff[i + 1] = PortRecevidPkg[i];
                    }
                    Meter_ReportBuff[1] = 1;

                    PortRecevidLen = 0;
                }
                
            }catch
            {
                // Any exception drops the partial frame and a config reply that failed to parse,
                // so the next header starts from an empty buffer.
                PortRecevidLen =0;
                Flag_Config = false;
            }
        }

         /// <summary>
         /// Builds a 7-byte frame: header, header, start, code, one data byte, checksum, stop. The
         /// checksum is code plus data cut to a byte, e.g. 90 + 0xFD = 343, stored as 87. Nothing
         /// is sent when the port is closed.
         /// </summary>
         private void SendCmd(byte CmdValue, byte[] SendData)
         {            
             CmdSendData[0] = CMD_HEAD_FIRST;
             CmdSendData[1] = CMD_HEAD_SECOND;
             CmdSendData[2] = CMD_START;
             CmdSendData[3] = CmdValue;
             // Only the first element of SendData is used.
             CmdSendData[4] = SendData[0];
             CmdSendData[5] = (byte)(CmdValue + SendData[0]);
             CmdSendData[6] = CMD_STOP;

             if (Port1.IsOpen)
             {
                 Port1.Write(CmdSendData, 0, 7);
             }
         }

         /// <summary>
         /// Sends the full config frame with frequency and start flow set to 0 and each Q value set
         /// to 4096. The reply is decoded by Parser_ConfigPkg, which fills the config controls.
         /// </summary>
         private void ReadConfig_button_Click(object sender, EventArgs e)
         {
             Set_Frequency = 0;
             Set_Q3_Error = 4096;
             Set_Q2_Error = 4096;
             Set_Q1_Error = 4096;
             ShiftDir = 0;
             ShiftTime = 0;
             Default_Config = 0;
             Set_StartFlow = 0;

             SendConfigCmd();
         }

         private void SetFrequecy_button_Click(object sender, EventArgs e)
         {
             int index = Frequency_comboBox.SelectedIndex;

             // Index 0, 1, 2 gives 1, 2, 4. UpdateConfigInfor turns a value back into an index
             // with log base 2.
             Set_Frequency = (byte)Math.Pow(2,index);
             Set_Q3_Error = 4096;
             Set_Q2_Error = 4096;
             Set_Q1_Error = 4096;
             ShiftDir = 0;
             ShiftTime = 0;
             Default_Config = 0;
             Set_StartFlow = 0;

             SendConfigCmd();
         }

         private void Set_StartFlow_button_Click(object sender, EventArgs e)
         {
             try
             {
                 // Parsed with the current culture. A non-number shows a message and sends
                 // nothing.
                 Set_StartFlow = Convert.ToDouble(StartFlow_textBox.Text);
             }
             catch
             {
                 MessageBox.Show("Wrong StartFlow Value");
                 return;
             }


             Set_Q3_Error = 4096;
             Set_Q2_Error = 4096;
             Set_Q1_Error = 4096;
             ShiftDir = 0;
             ShiftTime = 0;
             Set_Frequency = 0;
             Default_Config = 0;

             SendConfigCmd();
         }

         /// <summary>
         /// Builds a 25-byte frame. Fields are tagged 0xA0 to 0xA4: reset flag, three Q values,
         /// frequency, start flow, and direction plus time. A checksum and the stop byte follow.
         /// </summary>
         private void SendConfigCmd()
         {
             CmdSendData[0] = CMD_HEAD_FIRST;
             CmdSendData[1] = CMD_HEAD_SECOND;
             CmdSendData[2] = CMD_START;
             CmdSendData[3] = OPCODE_CONFIG;

             CmdSendData[4] = 0xA0;
             CmdSendData[5] = Default_Config;

             CmdSendData[6] = 0xA1;
             CmdSendData[7] = (byte)Set_Q3_Error;
             CmdSendData[8] = (byte)(Set_Q3_Error >> 8);
             CmdSendData[9] = (byte)Set_Q2_Error;
             CmdSendData[10] = (byte)(Set_Q2_Error >> 8);
             CmdSendData[11] = (byte)Set_Q1_Error;
             CmdSendData[12] = (byte)(Set_Q1_Error >> 8);

             CmdSendData[13] = 0xA2;
             CmdSendData[14] = Set_Frequency;

             // The cast drops any fraction after the scale by 10: 5.07 becomes 50.
             UInt64 Set_StartFlow_temp = (ulong)(Set_StartFlow * 10);
             byte startFlowLow, startFlowMid, startFlowHigh;

             // Splits the scaled value into two-digit groups, low first: 1234 gives low 34, mid
             // 12, high 0.
             startFlowLow = (byte)(Set_StartFlow_temp % 10000 % 100);
             startFlowMid = (byte)(Set_StartFlow_temp % 10000 / 100);
             startFlowHigh = (byte)(Set_StartFlow_temp / 10000);


             // Reading each decimal group as hex makes a BCD byte: 34 becomes 0x34. Each group
             // must stay within 0 to 99, so start flows up to 99999.9 fit.
             startFlowLow = Convert.ToByte(startFlowLow.ToString(), 16);
             startFlowMid = Convert.ToByte(startFlowMid.ToString(), 16);
             startFlowHigh = Convert.ToByte(startFlowHigh.ToString(), 16);



             CmdSendData[15] = 0xA3;
             CmdSendData[16] = startFlowLow;
             CmdSendData[17] = startFlowMid;
             CmdSendData[18] = startFlowHigh;

             CmdSendData[19] = 0xA4;
             CmdSendData[20] = ShiftDir;
             byte shiftMinute,shiftHour;
             // ShiftTime 1230 gives minute 30 and hour 12, sent as BCD 0x30 then 0x12.
             shiftMinute = (byte)(ShiftTime % 100);          //分钟数
             shiftHour = (byte)(ShiftTime / 100);          //小时数

             shiftMinute = Convert.ToByte(shiftMinute.ToString(), 16);
             shiftHour = Convert.ToByte(shiftHour.ToString(), 16);

             CmdSendData[21] = shiftMinute;
             CmdSendData[22] = shiftHour;

             //Error Check
             UInt16 temp16tSum=0;

             // The checksum sums bytes 3 to 22, from the opcode through the hour byte. Only the
             // low byte of that sum is sent.
             for(int y=3;y<23;y++)
             {
                    temp16tSum+=CmdSendData[y];    
             }
             CmdSendData[23] = (byte)temp16tSum;

             CmdSendData[24] = CMD_STOP;

             // The flag is set even when the port is closed, so the next lone ACK is treated as a
             // config reply.
             Flag_ReadConfig = true;

             if (Port1.IsOpen)
             {
                 Port1.Write(CmdSendData, 0, 25);
             }

         }
        /// <summary>
        /// Reads the reply laid out as the frame sent: [0] ACK, [1] 0xA0, [2] reset flag (skipped),
        /// then the tagged fields from [3]. A wrong tag shows a message and stops the parse, so
        /// fields read earlier are kept and the controls are not refreshed.
        /// </summary>
        private void Parser_ConfigPkg(byte[] Rec)
        {
            byte temp8t=0;
            int i=2;

            i++;

            temp8t = Rec[i++];

            if (temp8t != 0xA1)
            {
                MessageBox.Show("Error:Header is not matched with Q3/Q2/Q1");                
            }
            else
            {
                // Each Q value is little-endian: low byte first, then high byte shifted by 8.
                Set_Q3_Error = Rec[i++];
                Set_Q3_Error += (ushort)(Rec[i++] << 8);
                Set_Q2_Error = Rec[i++];
                Set_Q2_Error += (ushort)(Rec[i++] << 8);
                Set_Q1_Error = Rec[i++];
                Set_Q1_Error += (ushort)(Rec[i++] << 8);

                temp8t = Rec[i++];

                if (temp8t != 0xA2)
                {
                    MessageBox.Show("Error:Header is not matched with Frequency");                    
                }
                else
                {
                    Set_Frequency = Rec[i++];
                    temp8t = Rec[i++];

                    if (temp8t != 0xA3)
                    {
                        MessageBox.Show("Error:Header is not matched with StartFlow");                        
                    }
                    else
                    {
                        byte  tempref2, tempref3;
                        tempref3 = Rec[i++];
                        tempref2 = Rec[i++];
                        temp8t = Rec[i++];

                        // The three BCD bytes come low first and are printed high first: 50 00 00
                        // gives "000050", so a start flow of 5.0.
                        string tempstr16 = temp8t.ToString("X2") + tempref2.ToString("X2") + tempref3.ToString("X2");
                        Set_StartFlow = Convert.ToDouble(tempstr16) / 10;

                        temp8t = Rec[i++];

                        if (temp8t != 0xA4)
                        {
                            MessageBox.Show("Error:Header is not matched with TimeWindow");
                        }
                        else
                        {
                            ShiftDir = Rec[i++];

                            tempref3 = Rec[i++];
                            temp8t = Rec[i++];

                            // Minute and hour bytes come minute first. Bytes 30 12 give "1230",
                            // stored as 1230.
                            string tempstr = temp8t.ToString("X2") + tempref3.ToString("X2");
                            ShiftTime = Convert.ToUInt16(tempstr);

                            // Runs only when every tag matched. A FormatException from the BCD
                            // reads goes to the catch in Port_DataReceived1.
                            UpdateConfigInfor("");
                        }
                        

                    }
                }

            }
        }

         private void ResetConfig_button_Click(object sender, EventArgs e)
         {
             // This one frame carries a reset flag of 1. The flag returns to 0 afterwards, so
             // later config frames send 0.
             Default_Config = 1;

             Set_Q3_Error = 4096;
             Set_Q2_Error = 4096;
             Set_Q1_Error = 4096;
             Set_StartFlow = 0;
             ShiftDir = 0;
             ShiftTime = 0;
             Set_Frequency = 0;
             SendConfigCmd();

             Default_Config = 0;
         }

         private void CreateLogFile()
         {

             try
             {                
                 System.IO.FileStream fs;

                 // The name has second resolution, so each connect starts its own file.
                 LogFileName = "./UFM01_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";

                 
                 // FileMode.Create overwrites a file of the same name. The header is written and
                 // the file closed, and the parse handler appends each row later.
                 fs = new System.IO.FileStream(LogFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                 LogFile = new System.IO.StreamWriter(fs);
                 string str = "Time";
                 str += ",DevID";
                 str += ",Volume L";
                 str += ",Flow L/H";
                 str += ",Temperature Degree";
                 str += ",Status";

                 
                 LogFile.WriteLine(str);                
                 LogFile.Close();
                 fs.Close();
             }
             catch
             {
                 // On failure LogFileName already holds the new name, so the parse handler still
                 // tries to append to it.
                 MessageBox.Show("Error:Failed to Create the File");                 
             }
         }
        
         public delegate void UpdateStatus(string var);
         public delegate void UpdateRecStatus(string var);
         public delegate void UpdateText(string var);
         public delegate void UpdateSysStatus(string var);

         /// <summary>
         /// Code "0" turns the port light white, "1" red and "2" green; any other code changes
         /// nothing. Calls from other threads are sent to the UI thread with a blocking Invoke.
         /// </summary>
         private void UpdateInfor(string var)
         {
             if (PortStatus_button.InvokeRequired == false)
             {
                 if (var == "0")
                 {
                     PortStatus_button.BackColor = System.Drawing.Color.White;
                 }
                 else if (var == "1")
                 {
                     PortStatus_button.BackColor = System.Drawing.Color.Red;
                     
                 }else if(var == "2")
                 {
                     PortStatus_button.BackColor = System.Drawing.Color.Green;
                 }
             }
             else
             {
                 UpdateStatus StatusDelegate = new UpdateStatus(UpdateInfor);
                 this.Invoke(StatusDelegate, new object[] { var });
             }
         }

         /// <summary>
         /// Shows the version string. The receive thread calls it, so the update is moved to the UI
         /// thread.
         /// </summary>
         private void UpdateControlText(string var)
         {
             if (Ver_textBox.InvokeRequired == false)
             {
                 Ver_textBox.Text = var;
             }
             else
             {
                 UpdateText TextDelegate = new UpdateText(UpdateControlText);
                 this.Invoke(TextDelegate, new object[] { var });
             }
         }
         /// <summary>
         /// The argument is ignored. Every box is filled from the Pkg_ fields decoded last.
         /// </summary>
         private void UpdateSysInfor(string var)
         {
             if (DevID_textBox.InvokeRequired == false)
             {
                 DevID_textBox.Text = Pkg_DevID.ToString("");
                 Volume_textBox.Text = Pkg_Volume_Positive.ToString("F3")+" L"; 
                 Flow_textBox.Text = Pkg_Flow.ToString("F3") + " L/H"; 
                 Tmp_textBox.Text = Pkg_Temp.ToString("F1") + " ℃";
                 Status_textBox.Text = "0x"+Pkg_MeterStatus.ToString("X4");

                 PortStatus_button.BackColor = System.Drawing.Color.Green;

                 if (Pkg_MeterStatus > 0)
                 {
                     Status_button.BackColor = System.Drawing.Color.Red;
                 }
                 else
                 {
                     Status_button.BackColor = System.Drawing.Color.Green;
                 }
             }
             else
             {
                 UpdateSysStatus StatusDelegate = new UpdateSysStatus(UpdateSysInfor);
                 this.Invoke(StatusDelegate, new object[] { var });
             }
         }         

         private void UpdateConfigInfor(string var)
         {
             if (Config_groupBox.InvokeRequired == false)
             {
                 // Turns frequency 1, 2, 4 back into combo index 0, 1, 2.
                 Frequency_comboBox.SelectedIndex = (int)Math.Log(Set_Frequency, 2);
                 StartFlow_textBox.Text = Set_StartFlow.ToString("F1");
             }
             else
             {
                 UpdateRecStatus StatusDelegate = new UpdateRecStatus(UpdateConfigInfor);
                 this.Invoke(StatusDelegate, new object[] {var});
             }
         }
         #region 计量表监视
         /// <summary>
         /// Sent only while the port is open. The data byte goes out unchanged in the frame.
         /// </summary>
         private void ClearVolume_button_Click(object sender, EventArgs e)
         {
             byte[] SendCmdData = new byte[1];
             SendCmdData[0] = 0xFD;

             if (CheckMeterStatus())
             {              
                 SendCmd(OPCODE_CLEAR_VOLUME, SendCmdData);
             }
         }


         private void ModeSwitch_button_Click(object sender, EventArgs e)
         {
             byte[] SendCmdData = new byte[1];
             // The mode byte is the combo index. Mode 0 disables both read buttons, and any other
             // mode enables them.
             SendCmdData[0] = SensorMode;
             if (CheckMeterStatus())
             {
                 SendCmd(OPCODE_MODE_SWITCH, SendCmdData);

                 if (SensorMode == 0)
                 {
                     ReadSensor_button.Enabled = false;
                     ReadWithOutID_button.Enabled = false; 
                 }
                 else
                 {
                     ReadSensor_button.Enabled = true;
                     ReadWithOutID_button.Enabled = true; 
                 }

                 // The light turns red until the next report decodes and shows green.
                 PortStatus_button.BackColor = System.Drawing.Color.Red;
             }
         }

         private void ReadSensor_button_Click(object sender, EventArgs e)
         {            
             byte[] SendCmdData = new byte[1];

            
             SendCmdData[0] = 0xCB;
             
             if (CheckMeterStatus())
             {
                 SendCmd(OPCODE_READ_SENSOR, SendCmdData);
             }
         }

         private void ReadWithOutID_button_Click(object sender, EventArgs e)
         {
             byte[] SendCmdData = new byte[1];

             SendCmdData[0] = 0x0F;

             if (CheckMeterStatus())
             {
                 SendCmd(OPCODE_READ_SENSOR, SendCmdData);
             }
         }

         private void Reset_button_Click(object sender, EventArgs e)
         {
             byte[] CmdBuffers = new byte[1];

             CmdBuffers[0] = 0xCB;
            
             if (CheckMeterStatus())
             {
                 SendCmd(OPCODE_RESET, CmdBuffers);                
             }
         }

         private void InquireVer_button_Click(object sender, EventArgs e)
         {
             byte[] CmdBuffers = new byte[1];

             CmdBuffers[0] = 0x62;

             if (CheckMeterStatus())
             {
                 SendCmd(OPCODE_READ_VER, CmdBuffers);
                 // The flag is set after the request is written. Only then is a lone ACK byte
                 // treated as the start of a version reply.
                 Flag_ReadVersion = true;
             }
         }


         #endregion      

         #region 数据流         

         private void SensorMode_comboBox_SelectedIndexChanged(object sender, EventArgs e)
         {
             // The new mode is only stored here. Nothing is sent until Change Mode is pressed.
             SensorMode = (byte)SensorMode_comboBox.SelectedIndex;
         }      
         #endregion

         #region 收发数据处理
         /// <summary>
         /// Every meter command handler checks this before sending.
         /// </summary>
         private bool CheckMeterStatus()
         {
             return Port1.IsOpen;
         }

         #endregion

    }
}
