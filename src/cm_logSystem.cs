namespace Evbefen
{
	/// <summary>
	/// The record of one line's character as the game keeps it after a game: BufChrString is the
	/// character (BaseGame.humanObj on the line) written out as it is now, in base64, which the
	/// result screen hands to the server's storage and the platform's.
	/// </summary>
	public class cm_logSystem
	{
		protected int _lineNumber;

		public cm_logSystem(int lineNumber)
		{
			_lineNumber = lineNumber;
		}

		/// <summary>
		/// One log for each line of BaseGame.humanObj.
		/// </summary>
		public static cm_logSystem[] ForLines()
		{
			cm_logSystem[] logs = new cm_logSystem[BaseGame.humanObj.Length];
			for (int i = 0; i < logs.Length; ++i)
				logs[i] = new cm_logSystem(i);
			return logs;
		}

		public string BufChrString
		{
			get { return Util_Network.EncodeTo64(BaseGame.humanObj[_lineNumber]._playerAttrs.char_write()); }
		}
	}
}
