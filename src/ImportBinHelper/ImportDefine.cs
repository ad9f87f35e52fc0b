namespace ImportBinHelper
{
	
	#region importDefine
		/// <summary>
		/// Steps of the two state machines in ImportBinHelper: the opening handshake (Jump1,
		/// Jump2), then the framed requests and the two phases of receiving a reply.
		/// </summary>
		public enum IMPORT_STEP
		{
			Step_HandShake_Jump1,
			Step_HandShake_Jump2,
			Step_HandShake,
			Step_SetFontAddress,
			Step_SetImageAddress,
			Step_SetVoiceAddress,
			Step_Erase,
			Step_Data,
			Step_Receive_1,
			Step_Receive_2,
			Step_Over,
		}
		/// <summary>
		/// Command byte of a frame. The device answers a request with a frame that carries the
		/// same command byte, which Communication uses to pick the next step.
		/// </summary>
		public enum COMMAND_TYPE : byte
		{
			CMD_HANDSHAKE = 0x02,
			CMD_SETADDRESS = 0x03,
			CMD_ERASE = 0x04,
			CMD_WRITE = (byte)'W',
			CMD_OVER = 0x05,
		}
	#endregion
}
