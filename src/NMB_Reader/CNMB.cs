using System;
using System.Collections;
using System.IO;

namespace NMB_Reader
{
	/*
	 * Base of the .nmb table readers: the rows read, the field count of a row and the file type.
	 */
	public abstract class CNMB : IDisposable
	{
		public ArrayList m_Container = new ArrayList();
		public int m_nFieldCount;
		public CommonVariables.ENUM_FILETYPE m_eFileType;

		/// <summary>
		/// Reads the table from a reader that sits at the start of its data.
		/// </summary>
		public abstract bool Open_File(BinaryReader reader);

		/// <summary>
		/// Opens a table from its file's bytes (a TextAsset's bytes).
		/// </summary>
		public bool Open_Bytes(byte[] bytes)
		{
			if (bytes == null) return false;
			using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes), CommonVariables.global.utf_8))
			{
				return Open_File(reader);
			}
		}

		public virtual void GUI_Draw_Data() { }

		public void Dispose()
		{
			m_Container.Clear();
		}
	}
}
