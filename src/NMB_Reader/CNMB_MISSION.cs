/*
 * Reads the mission table into CMISSION rows in m_Container. The file holds, in order, a header
 * string, two Int32 version numbers, a class name and a row count, and then the rows. Open_File
 * clears earlier rows first, so a second call replaces them instead of adding to them. A header or
 * version mismatch logs an error and gives false with the container left empty.
 */
using UnityEngine;
using System.IO;
/*
 * mission.nmb Reader!
 */
namespace NMB_Reader
{
	public sealed class CNMB_MISSION : CNMB
	{
	public CNMB_MISSION()
	{
		// Id, Goal, DataMode (a length-prefixed string, as in NGWORD.nmb), then five Int32 fields.
		m_nFieldCount = 8;
	}

	public override bool Open_File(BinaryReader reader)
	{
		if(reader == null) return false;

		if(m_Container != null)
		{
			m_Container.Clear();
		}

		string sFileInfo = new string(reader.ReadChars(CommonVariables.global.g_sHeaderString.Length));
		if(sFileInfo != CommonVariables.global.g_sHeaderString)
		{
			Debug.LogError("Not a valid NMB file. check header string!");
			return false;
		}

		int nVersionCheck1 = reader.ReadInt32();
		int nVersionCheck2 = reader.ReadInt32();
		if(nVersionCheck1 != CommonVariables.global.g_nVersion1
			|| nVersionCheck2 != CommonVariables.global.g_nVersion2	)
		{
			Debug.LogError("Not match version. Check version!");
			return false;
		}

		// The class name's length is a single byte, so it can be at most 255 bytes.
		byte nClassNameSize = reader.ReadByte();
		string sClassName = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nClassNameSize));

		int nRowCount = reader.ReadInt32();

		// As in the other plain tables, running out of data keeps the rows read so far.
		try
		{
			for (int i=0;i<nRowCount;i++)
			{
				CommonVariables.CMISSION _cData = new CommonVariables.CMISSION();
				// Fields are read in column order j, so the cases must follow the file's field
				// order.
				for (byte j=0;j<m_nFieldCount;j++)
				{
					switch(j)
					{
					case 0:		_cData.Id = reader.ReadInt32();		break;
					case 1:		_cData.Goal = reader.ReadInt32();		break;
					case 2:
						{
							// A one-byte length of 128 means the real length follows as an Int32;
							// for example, 5 reads 5 bytes, while 128 followed by 300 reads 300.
							int nDataSize = reader.ReadByte();
							if(nDataSize == 128)
								nDataSize = reader.ReadInt32();
							_cData.DataMode = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nDataSize));
						}
						break;
					case 3:		_cData.DataSucessitemFirst = reader.ReadInt32();	break;
					case 4:		_cData.DataSucesssFirst = reader.ReadInt32();	break;
					case 5:		_cData.DataSucessitemRetry = reader.ReadInt32();	break;
					case 6:		_cData.DataSucesssRetry = reader.ReadInt32();	break;
					case 7:		_cData.DataCompleteUserScript = reader.ReadInt32();	break;
					}
				}

				m_Container.Add(_cData);
			}
		}
		catch(EndOfStreamException)
		{
		}

		return true;
	}
	}
}
