/*
 * Drives a serial-port download of a font file into a device using a stop-and-wait exchange.
 * ImportBinHelper.Doit first runs HandShake, which sends a fixed opening byte sequence at 57600
 * baud and, on a single 0x06 reply, switches the port to 115200. Communication then walks the
 * IMPORT_STEP state machine through handshake, erase, set-address and 1024-byte write frames, each
 * built by LoadPackage and answered by a frame checked with AnalysisPackage and CrcValidation.
 * Both loops poll the port continuously, while two System.Timers timers only set flags that the
 * loops read: one for the reply timeout and one for the end of an incoming frame. Progress text
 * goes out through a ComInfoIssue event, and bufForData is shared by every sent and received
 * frame.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Timers;
using System.Text;
using System.Threading;
using Timer = System.Timers.Timer;

namespace ImportBinHelper
{
	
	#region issueComInfo
		/// <summary>
		/// Carries one progress string, set once at construction.
		/// </summary>
		public class ComInfoEventArgs : EventArgs
		{
			public ComInfoEventArgs(string progressValue)
			{
				ProgressValue = progressValue;
			}
			public string ProgressValue { get; private set; } // readonly
		}
		/// <summary>
		/// Relays progress strings to subscribers of ComInfo; handlers run on whichever thread
		/// calls IssueProgressValue, which for ImportBinHelper is the thread running Communication.
		/// </summary>
		public class ComInfoIssue
		{
			public event EventHandler<ComInfoEventArgs> ComInfo;
			public void IssueProgressValue(string progressValue)
			{
				RaiseComInfo(progressValue);
			}
			protected virtual void RaiseComInfo(string content)
			{
				// Copy to a temporary variable to be thread-safe.
				EventHandler<ComInfoEventArgs> ComInfo = this.ComInfo;
				if (ComInfo != null)
					ComInfo(this, new ComInfoEventArgs(content));
			}
		}
	#endregion
	
	#region importBinHelper
		/// <summary>
		/// One instance serves one import: LinkDevice must succeed before Doit, because Doit uses
		/// the port and timers that LinkDevice creates. The step, counters and open file stream
		/// live in fields, so two concurrent calls to Doit on one instance would share them.
		/// </summary>
		public class ImportBinHelper
		{
			//硬编码
			private static readonly uint MODELTYPE_BT8000 = 0x00;
			private static readonly uint MODELTYPE_BT9000 = 0x01;
			private string pathFont = "";
			private string pathImage = "";
			private string pathVoice = "";
			
			private Timer overTimer;
			private Timer rxOverTimer;
			
			
			/// <summary>
			/// Written into address when the handshake is accepted; it then goes out in both the
			/// erase and the set-address request.
			/// </summary>
			private const int ADDR_FONT = 0x020000;
			private const int ADDR_IMAGE = 0x010000;
			private const int ADDR_VOICE = 0x110000;
			
			private SerialPort port = null;
			/// <summary>
			/// Payload of the CMD_HANDSHAKE frame: its 7 ASCII bytes give a frame of 6 + 7 + 2 = 15
			/// bytes.
			/// </summary>
			private string STR_HANDSHAKE = "PROGRAM";
			
			/// <summary>
			/// Current state of the HandShake/Communication machine; a send step moves to
			/// Step_Receive_1 after writing, and an accepted reply picks the next send step.
			/// </summary>
			private IMPORT_STEP comStep = IMPORT_STEP.Step_HandShake;
			/// <summary>
			/// Shared by every outgoing and incoming frame: LoadPackage builds frames here and the
			/// receive steps read replies into it, so byte 1 holds the command byte last placed
			/// there, which the timeout path uses to choose what to resend. The largest outgoing
			/// frame is 1024 + 8 = 1032 bytes.
			/// </summary>
			private byte[] bufForData = new byte[2048];
			
			
			
			/// <summary>
			/// Bytes waiting in the port at the last check; when the count changes, rxOverTimer is
			/// restarted.
			/// </summary>
			private int byteOfPackage = 0;
			/// <summary>
			/// Index of the next data packet; only its low 16 bits go into the frame.
			/// </summary>
			private int packageID = 0;
			/// <summary>
			/// Open font file, read 1024 bytes per data packet.
			/// </summary>
			private Stream s_out = null;
			
			
			
			
			private int address = 0;
			/// <summary>
			/// Number of 64 KiB (0x10000-byte) blocks to erase, rounded up from the file length.
			/// </summary>
			private int blockOfErase = 0;
			/// <summary>
			/// totalPackages keeps the packet count for the percentage, while cntPackages counts
			/// down one per acknowledged write.
			/// </summary>
			private int totalPackages = 0;
			private int cntPackages = 0;
			/// <summary>
			/// Length of the frame last built by LoadPackage, reused to resend a timed-out data
			/// frame.
			/// </summary>
			private int packageLength = 0;
			
			private string curFilePath = "";
			
			/// <summary>
			/// Set by the timer handlers on pool threads and read by the polling loops.
			/// </summary>
			private bool flagReceivePackageOver = false;
			private bool flagOverTime = false;
			/// <summary>
			/// Remaining resends allowed after a reply timeout.
			/// </summary>
			private int countOverTime = 0;
			
			private int progressValue = 0;
			private string progressText = "";
			private string progressTextHead = "";
			
			private ComInfoIssue progressUpdate = new ComInfoIssue();
			/// <summary>
			/// Selects the row of hStable2_ModelType sent during the opening sequence.
			/// </summary>
			private readonly uint MODELTYPE = MODELTYPE_BT8000;  //硬编码 此项目型号
			/// <summary>
			/// Written in order during the opening exchange in HandShake: hSTable1, then the row
			/// chosen by MODELTYPE, then the single byte 'U'.
			/// </summary>
			private byte[] hSTable1 = new	byte[]{0x50, 0x52, 0x4f, 0x47, 0x52, 0x41, 0x4d};  
			private byte[][] hStable2_ModelType = new byte[][]{ new byte[] { 0x42, 0x54, 0x38, 0x30, },              //BT8000  硬编码  字符
														  new byte[] { 0x42, 0x54, 0x39, 0x30, 0x30, 0x30 },};          //BT9000   
			private byte[] hSTable_Update = new byte[] { 0x55, 0x50, 0x44, 0x41, 0x54, 0x45 }; //"UPDATE
			
			/// <summary>
			/// Stores the paths; no file is checked here, and only pathFont is opened, when the
			/// handshake reply is accepted in Communication.
			/// </summary>
			public ImportBinHelper(string pathFont,string pathImage,string pathVoice)
			{
				this.pathFont = pathFont;
				this.pathImage = pathImage;
				this.pathVoice = pathVoice;
			}
			/// <summary>
			/// Opens the port at 57600 baud, 8N1, and creates both timers. Returns 1 on success and
			/// -1 if Open throws. The timers are created only after a successful open.
			/// </summary>
			public int LinkDevice(string portName)
			{
				port = new SerialPort(portName);
				// Opening runs at 57600 with DTR and RTS raised; HandShake raises the rate to
				// 115200 once the device answers.
				port.BaudRate = 57600;
				port.DataBits = 8;
				port.StopBits = StopBits.One;
				port.Parity = Parity.None;
				port.ReadBufferSize = 10240;
				port.WriteBufferSize = 10240;
				port.DtrEnable = true;
				port.RtsEnable = true;
				try
				{
					port.Open();
					TimerInit();
					// Doit overwrites this with Step_HandShake_Jump1 before the opening begins.
					comStep = IMPORT_STEP.Step_HandShake;
					return 1;
				}
				catch
				{
					return -1;
				}
			}
			/// <summary>
			/// Both timers are one-shot and are armed by Start. overTimer stays off until the first
			/// request, so Doit may come any time after LinkDevice. overTimer allows 3 s for a reply,
			/// and rxOverTimer treats 30 ms without new bytes as the end of a reply frame.
			/// </summary>
			private void TimerInit()
			{
				//秒表1初始化
				overTimer = new Timer();
                overTimer.Elapsed+= new ElapsedEventHandler(OverTimer_Elapsed);
                //填写定时时间
				overTimer.Interval = 3000;
				overTimer.AutoReset = false;
				overTimer.Enabled = false;
				
				//秒表2初始化
				rxOverTimer = new Timer();
				rxOverTimer.Elapsed+= new ElapsedEventHandler(RxOverTimer_Elapsed);
				//填写定时时间
				rxOverTimer.Interval = 30;
				rxOverTimer.AutoReset = false;
				// Enabled here, so it may fire once before any frame arrives; the flag it sets is
				// cleared again when a request is sent or a frame header is seen.
				rxOverTimer.Enabled = true;
			}
			/// <summary>
			/// Fires 30 ms after its last restart; Step_Receive_2 takes the flag as the end of the
			/// reply.
			/// </summary>
			private void RxOverTimer_Elapsed(object sender, ElapsedEventArgs e)
			{
				//一包数据接受完毕
				flagReceivePackageOver = true;
			}

			/// <summary>
			/// Reply timeout: the polling loops see the flag and either resend or give up.
			/// </summary>
			private void OverTimer_Elapsed(object sender, ElapsedEventArgs e)
			{
				//设置接受超时 这样循环中能判断超时
				flagOverTime = true;
			}
			/// <summary>
			/// FormMain subscribes its progress handler through this property before calling Doit.
			/// </summary>
			public ComInfoIssue ProgressUpdate
            {
                get {return progressUpdate;}
                set {progressUpdate = value;}
            }

			/// <summary>
			/// Arms the 3 s reply timeout. The retry budget of 5 is set when the opening starts and
			/// after each answered request, not on a resend, so a request that never gets an answer
			/// fails after 6 timeouts, roughly 18 s.
			/// </summary>
			private void OverTimer_Start()
			{
				overTimer.Start();
				// Clears any stale end-of-frame flag so the next reply is not taken as already
				// complete.
				flagReceivePackageOver = false;
			}
			/// <summary>
			/// Returns true only when both phases succeed; HandShake must come first because it
			/// leaves the port open at 115200 and comStep at Step_HandShake, where Communication
			/// starts.
			/// </summary>
			public bool Doit()
			{
				comStep = IMPORT_STEP.Step_HandShake_Jump1;
				if(HandShake())
				{
					if(Communication())
					{
						return true;
					}
				}
				return false;
			}
			/// <summary>
			/// Spins until the device answers the opening bytes with 0x06 or the retries run out.
			/// Step_HandShake_Jump1 writes the opening bytes and arms the timeout;
			/// Step_HandShake_Jump2 reads one byte per pass. Returns false after closing the port
			/// when the budget is spent.
			/// </summary>
			public bool HandShake()
			{
				while(true)               //通讯步骤   2) + 3)
				{
					//判断重发    空闲等待中就继续重发
					//发送数据帧，然后启动定时器，等待消息;发送成功，跳出

					if (!flagOverTime)
					{
						switch (comStep)
						{
							case IMPORT_STEP.Step_HandShake_Jump1:  // 3)

								port.Write(hSTable1, 0, hSTable1.Length);
								port.Write(hStable2_ModelType[MODELTYPE], 0, hStable2_ModelType[MODELTYPE].Length);
								bufForData[0] = (byte)'U';
								port.Write(bufForData, 0, 1);  
								comStep = IMPORT_STEP.Step_HandShake_Jump2;
								OverTimer_Start();
								countOverTime = 5;
								break;

							case IMPORT_STEP.Step_HandShake_Jump2:   //2)
								if (port.BytesToRead >= 1)
								{
									port.Read(bufForData, 0, 1);
									// Any other byte is discarded and the loop waits for the next
									// one until the timeout.
									if (bufForData[0] == 0x06)
									{
										// Answers the 0x06 with 'D', then reopens the port at
										// 115200, setting the rate while it is closed, and waits
										// 500 ms before Communication sends its first framed
										// request.
										bufForData[0] = (byte)('D');
										// 硬编码
										port.Write(bufForData, 0, 1);
										comStep = IMPORT_STEP.Step_HandShake;
										overTimer.Stop();
										port.Close();
										port.BaudRate = 115200;
										port.Open();
										Thread.Sleep(500);
										countOverTime = 5;
										return true;
									}
								}
								break;
						}
					}
					else
					{
						//判断是否重发
						if (countOverTime > 0)
						{
							countOverTime--;
							flagOverTime = false;
							// Only Step_HandShake_Jump2 resends; in any other step a timeout just
							// re-arms the timer.
							switch (comStep)
							{
								case IMPORT_STEP.Step_HandShake_Jump2://重发3)

									port.Write(hSTable1, 0, hSTable1.Length);
									port.Write(hStable2_ModelType[MODELTYPE], 0, hStable2_ModelType[MODELTYPE].Length);
									bufForData[0] = (byte)'U';
									port.Write(bufForData, 0, 1);
									break;
							}
							overTimer.Start();
							flagReceivePackageOver = false;
						}
						else
						{
							port.Close();
							return false;
						}
					}
				}
			}
			/// <summary>
			/// Runs the framed exchange at 115200 until the closing frame is sent, the font file
			/// cannot be opened, or the retries run out. Each send step writes one frame, arms the
			/// reply timeout and moves to Step_Receive_1, so only one request is outstanding at a
			/// time. Every return closes the port, and true comes only from the closing path with
			/// no refusal.
			/// </summary>
			public bool Communication()
			{
				// Set when a checked reply carries anything but a single 'Y'; the closing frame is
				// still sent, but the result is false.
				bool flagRefused = false;
				while(true)
				{
					//判断重发    空闲等待中就继续重发
					//发送数据帧，然后启动定时器，等待消息;发送成功，跳出
					if(!flagOverTime)
					{
						switch(comStep)
						{
							case IMPORT_STEP.Step_HandShake:
								byte[] DatBuffer = Encoding.ASCII.GetBytes(STR_HANDSHAKE);
								packageLength = LoadPackage(COMMAND_TYPE.CMD_HANDSHAKE,0x0,DatBuffer.Length,DatBuffer);
								port.Write(bufForData, 0, packageLength);
								OverTimer_Start();
								comStep = IMPORT_STEP.Step_Receive_1;
								progressText = "Handshake...";
                                progressUpdate.IssueProgressValue(progressText);
                                break;
                            // Closing frame: no reply is awaited; after 100 ms the port and the
                            // font stream are closed.
                            case IMPORT_STEP.Step_Over:
                                DatBuffer = Encoding.ASCII.GetBytes("Over");
                                packageLength = LoadPackage(COMMAND_TYPE.CMD_OVER, 0x0, DatBuffer.Length, DatBuffer);
                                port.Write(bufForData, 0, packageLength);
                                Thread.Sleep(100);
                                port.Close();
                                if (s_out != null)
                                {
                                    s_out.Close();
                                }
                                return !flagRefused;
                            // The three set-address steps share one frame carrying address as 4
                            // bytes, lowest byte first, with packet ID 0. After the erase reply
                            // the machine arrives through Step_SetVoiceAddress with address still
                            // at ADDR_FONT.
                            case IMPORT_STEP.Step_SetFontAddress:
                            case IMPORT_STEP.Step_SetImageAddress:
							case IMPORT_STEP.Step_SetVoiceAddress:
								DatBuffer = new byte[4];
								DatBuffer[3] = (byte)((address >> 24) & 0xff);
								DatBuffer[2] = (byte)((address >> 16) & 0xff);
								DatBuffer[1] = (byte)((address >> 8) & 0xff);
								DatBuffer[0] = (byte)((address >> 0) & 0xff);
								packageLength = LoadPackage(COMMAND_TYPE.CMD_SETADDRESS,0x0,DatBuffer.Length,DatBuffer);
								port.Write(bufForData, 0, packageLength);
								OverTimer_Start();
								comStep = IMPORT_STEP.Step_Receive_1;
								break;
							case IMPORT_STEP.Step_Erase:
								int id = 0x4504;
								DatBuffer = new byte[6];
								// Payload is address, lowest byte first, then blockOfErase,
								// highest byte first; a 150000-byte file gives 3 blocks, sent as
								// 0x00 0x03.
								DatBuffer[3] = (byte)((address >> 24) & 0xff);
								DatBuffer[2] = (byte)((address >> 16) & 0xff);
								DatBuffer[1] = (byte)((address >> 8) & 0xff);
								DatBuffer[0] = (byte)((address >> 0) & 0xff);
								DatBuffer[4] = (byte)((blockOfErase >> 8) & 0xff);
								DatBuffer[5] = (byte)((blockOfErase >> 0) & 0xff);
								packageLength = LoadPackage(COMMAND_TYPE.CMD_ERASE,id,6,DatBuffer);
								port.Write(bufForData, 0, packageLength);
								OverTimer_Start();
								comStep = IMPORT_STEP.Step_Receive_1;
								break;

							// Reads the next chunk of up to 1024 bytes; the last packet is shorter
							// when the file length is not a multiple of 1024, and a read of 0
							// bytes goes straight to the closing frame.
							case IMPORT_STEP.Step_Data:
								DatBuffer = new byte[1024];
								packageLength = s_out.Read(DatBuffer, 0, 1024);
								if (packageLength != 0)
								{
									packageLength = LoadPackage(COMMAND_TYPE.CMD_WRITE, packageID, packageLength, DatBuffer);
									port.Write(bufForData, 0, packageLength);
									OverTimer_Start();
									comStep = IMPORT_STEP.Step_Receive_1;
								}
								else
								{
									comStep = IMPORT_STEP.Step_Over;
								}
								break;
							case IMPORT_STEP.Step_Receive_1:
								// Bytes before the 0xa5 header are consumed one per pass and
								// dropped.
								if (port.BytesToRead >= 1)
								{
									port.Read(bufForData, 0, 1);
									if (bufForData[0] == 0xa5)
									{
										//数据包到达
										comStep = IMPORT_STEP.Step_Receive_2;
										flagReceivePackageOver = false;
										// Snapshot of bytes already waiting; since rxOverTimer
										// restarts whenever this count changes, a frame counts as
										// complete only after 30 ms with no new bytes.
										byteOfPackage = port.BytesToRead;
										rxOverTimer.Start();
									}
								}
								break;
							case IMPORT_STEP.Step_Receive_2:
								if (flagReceivePackageOver)
								{
									//数据包到达就是动态改变rxTimer 做延时  等到数据0.03秒没有变化，则认为一包数据接受完毕
									flagReceivePackageOver = false;
									// The rest of the reply goes in after the 0xa5 at index 0, so
									// bufForData again has the LoadPackage layout that
									// AnalysisPackage expects.
									port.Read(bufForData, 1, port.BytesToRead);
									DatBuffer = AnalysisPackage(bufForData);
									if (DatBuffer != null)
									{
										// The reply timeout stops only once a frame passes the
										// CRC check.
										overTimer.Stop();
										// A single 'Y' payload is the only acceptance; the reply's
										// own command byte at bufForData[1] then chooses the next
										// step.
										if (DatBuffer[0] == 'Y' && DatBuffer.Length == 1)
										{
											//回应数据正确
											countOverTime = 5;
											switch (bufForData[1])
											{
                                                case (byte)COMMAND_TYPE.CMD_HANDSHAKE:
                                                    // Handshake accepted: open the font file and derive
                                                    // counts from its length. For 150000 bytes, 150000 /
                                                    // 65536 is 2 with a remainder, so 3 blocks are
                                                    // erased; 150000 / 1024 is 146 with 496 left, so 147
                                                    // packets are sent.
                                                    address = ADDR_FONT;
                                                    curFilePath = pathFont;
                                                    try
                                                    {
                                                        s_out = new FileStream(curFilePath, FileMode.Open, FileAccess.Read);
                                                    }
                                                    catch
                                                    {
                                                        // A font file that can't be read ends the import as a failure.
                                                        port.Close();
                                                        return false;
                                                    }
                                                    blockOfErase = (int)s_out.Length / 0x10000;
                                                    if ((s_out.Length % 0x10000) != 0)
                                                        blockOfErase++;
                                                    progressValue = 0;
                                                    progressTextHead = "Import Font...";
                                                    progressText = progressTextHead + progressValue + "%";
                                                    progressUpdate.IssueProgressValue(progressText);
                                                    packageID = 0;
                                                    cntPackages = (int)s_out.Length / 1024;
                                                    if ((s_out.Length % 1024) != 0)
                                                        cntPackages++;
                                                    totalPackages = cntPackages;
                                                    comStep = IMPORT_STEP.Step_Erase;
                                                    break;
                                                case (byte)COMMAND_TYPE.CMD_SETADDRESS:
                                                    comStep = IMPORT_STEP.Step_Data;
                                                    break;
                                                // packageID advances only when another packet
                                                // follows. With 147 packets the first
                                                // acknowledgement shows 1 * 100 / 147 = 0%, and the
                                                // last shown is 146 * 100 / 147 = 99%, since the
                                                // final acknowledgement goes straight to the closing
                                                // frame.
                                                case (byte)COMMAND_TYPE.CMD_WRITE:
                                                    cntPackages--;
                                                    if (cntPackages == 0)
                                                    {
                                                        //传输完成 退出传输
                                                        s_out.Close();
                                                        comStep = IMPORT_STEP.Step_Over;
                                                    }
                                                    else
                                                    {
                                                        packageID++;
                                                        progressValue = packageID * 100 / totalPackages;
                                                        progressText = progressTextHead + progressValue + "%";
                                                        progressUpdate.IssueProgressValue(progressText);

                                                        comStep = IMPORT_STEP.Step_Data;
                                                    }
                                                    break;

                                                // Erase accepted: the next request is the
                                                // set-address frame.
                                                case (byte)COMMAND_TYPE.CMD_ERASE:
                                                    comStep = IMPORT_STEP.Step_SetVoiceAddress;
                                                    break;

                                            }
                                        }
								        else
								        {
									        //回应错误
										    flagRefused = true;
										    comStep = IMPORT_STEP.Step_Over;
								        }
									}
									else
									{
										// A frame that fails the check is dropped, and the reply
										// timeout keeps running while the next frame is awaited.
										comStep = IMPORT_STEP.Step_Receive_1;
									}
								}
								else
								{
									//数据包还未到达
									if(byteOfPackage != port.BytesToRead)
									{
										//数据包接受过程中 接受数据量变化 这里应该是继续接受 而不是避免后面部分包残留在串口接受数组内
										byteOfPackage = port.BytesToRead;
										// Restarting pushes the 30 ms end-of-frame deadline past
										// the newest byte.
										rxOverTimer.Stop();
										rxOverTimer.Start();
									}
								}
								break;
						}
					}
					else
					{
						//判断是否重发
						if (countOverTime > 0)
						{
							// Outside the two receive steps a timeout only uses up one retry.
							countOverTime--;
							flagOverTime = false;
							if (comStep == IMPORT_STEP.Step_Receive_1 || comStep == IMPORT_STEP.Step_Receive_2)
							{
								// Handshake, set-address and erase are rebuilt by returning to
								// their send step, which also re-arms the timeout.
								switch (bufForData[1])
								{
									case (byte)COMMAND_TYPE.CMD_HANDSHAKE:
										//重发握手协议
										comStep = IMPORT_STEP.Step_HandShake;
										break;
									case (byte)COMMAND_TYPE.CMD_SETADDRESS:
										//重发设置地址协议
										comStep = IMPORT_STEP.Step_SetFontAddress;
										break;
									case (byte)COMMAND_TYPE.CMD_ERASE:
										comStep = IMPORT_STEP.Step_Erase;
										break;
									case (byte)COMMAND_TYPE.CMD_WRITE:
										//重发数据包
										port.Write(bufForData, 0, packageLength);
										overTimer.Start();
										flagReceivePackageOver = false;
										comStep = IMPORT_STEP.Step_Receive_1;
										break;
								}
							}
						}
						else
						{
							//无响应退出
							if (s_out != null)
							{
								s_out.Close();
							}
							port.Close();
							return false;
						}
					}
				}
			}
			/// <summary>
			/// Builds a frame in bufForData and returns its length: 0xa5, command, packageID high
			/// then low, len high then low, len payload bytes, then the CRC high then low. The CRC
			/// covers the command byte through the payload, 5 + len bytes; a 4-byte set-address
			/// payload gives 6 + 4 + 2 = 12 bytes.
			/// </summary>
			private	int LoadPackage(COMMAND_TYPE cmd,int packageID,int len,byte[] dat)
			{
				//添加Head
				bufForData[0] = 0xa5;
				bufForData[1] = (byte)cmd;
				bufForData[2] = (byte)((packageID >> 8) & 0xff);
				bufForData[3] = (byte)((packageID >> 0) & 0xff);
				//添加数据量
				bufForData[4] = (byte)((len >> 8) & 0xff);
				bufForData[5] = (byte)((len >> 0) & 0xff);
				//添加数据
				for(int i=0;i<len;i++)
				{
					bufForData[6+i] = dat[i];
				}
				//添加crc
				int crc = CrcValidation(bufForData,1,5+len);
				bufForData[6+len] = (byte)((crc >> 8) & 0xff);
				bufForData[6+len+1] = (byte)((crc >> 0) & 0xff);
				
				return (6+len+2);
			}
			/// <summary>
			/// Parses the LoadPackage layout from buffer. Returns the payload, or null when the
			/// length field is 0 or too long for buffer, or the CRC does not match.
			/// </summary>
			private	byte[] AnalysisPackage(byte[] buffer)
			{
				//添加数据量
				int len = 0;
				len = buffer[4];len = len << 8;len |= buffer[5];
				if(len != 0 && 6 + len + 2 <= buffer.Length)
				{
					byte[] dat = new byte[len];

					for(int i=0;i<len;i++)
					{
						dat[i] = buffer[6+i];
					}
					int crcLH = buffer[6+len];crcLH = crcLH << 8;crcLH |= buffer[6+len+1];
					// Recomputed over the same span LoadPackage covers; the mask drops the bits
					// CrcValidation leaves above bit 15.
					int crcRH = CrcValidation(buffer,1,len+5) & 0xffff;
					//验证失败
					if(crcLH != crcRH)
					{
						dat = null;
					}
					return dat;
				}
				else
				{
					return null;
				}
			}
			/// <summary>
			/// CRC-16 with polynomial 0x1021 and initial value 0, most significant bit first (the
			/// XMODEM form), over count bytes from offset. Bits shifted above bit 15 stay in the
			/// int, so callers keep only the low 16 bits, LoadPackage by taking two bytes and
			/// AnalysisPackage by masking.
			/// </summary>
			private int CrcValidation(byte[] dat,int offset,int count)
			{
				int CRC = 0;
				for(int i=0;i<count;i++)
				{
					int j = dat[offset+i];
					CRC ^= j << 8;

					for(int k=0;k<8;k++)
					{
						if((CRC & 0x8000) == 0x8000)
						{
							CRC = CRC << 1;
							CRC = CRC ^ 0x1021;
						}
						else
						{
							CRC = CRC << 1;
						}
					}
				}
				return(CRC);
			}
		}
	#endregion
}
