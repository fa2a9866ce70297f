/*
 * Reads an NMB word table from a binary stream into the inherited container, one CNGWORD per row
 * with a Korean and an English string. Open_File clears the container, checks the header string
 * and both version numbers, and moves past a length-prefixed class name. It then reads a row count
 * and two variable-length strings per row.
 */
using UnityEngine;
using System.IO;
namespace NMB_Reader
{
	/*
	 * NGWORD.nmb Reader!
	 */
	public sealed class CNMB_NGWORD : CNMB
	{
	public CNMB_NGWORD()
	{
		// Two fields per row, matching cases 0 and 1 of the switch below.
		m_nFieldCount = 2;
		this.m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_NGWORD;
	}

	public override bool Open_File(BinaryReader reader)
	{
		// A null reader is rejected before the container is cleared, so rows from an earlier load
		// remain.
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
	


		//class name!
		byte nClassNameSize = reader.ReadByte();
		// The class name is read only to advance the stream; it is not compared to anything.
		string sClassName = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nClassNameSize));



	
	
		//row count!
		int nRowCount = reader.ReadInt32();
	
	
		try
		{
			CommonVariables.CNGWORD _cData = null;

			for (int i=0;i<nRowCount;i++)
			{
				using (_cData = new CommonVariables.CNGWORD())
				{
					if(_cData == null)
						return false;
				}

				byte nDataSize = 0;
				int nStringSize = 0;
				string sData = string.Empty;
		
				for (byte j=0;j<m_nFieldCount;j++)
				{
					switch(j)
					{
						case 0:
							// Each string starts with one size byte. Any value other than 128 is
							// the byte length itself, so 5 reads 5 UTF-8 bytes. A value of 128
							// means a 32-bit length follows, for example 300, then 300 bytes.
							nDataSize = reader.ReadByte();
							if(nDataSize == 128)
							{
								nStringSize = reader.ReadInt32();
								sData = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nStringSize));
							}
							else
								sData = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nDataSize));

							_cData.Korean  = sData;
							break;
						case 1:
							nDataSize = reader.ReadByte();
							if(nDataSize == 128)
							{
								nStringSize = reader.ReadInt32();
								sData = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nStringSize));
							}
							else
								sData = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nDataSize));

							_cData.English  = sData;
							break;
					}
				}

				m_Container.Add(_cData);
			
			}
		}
		catch(EndOfStreamException)
		{
		}
	
	
		// If the stream ends early, the catch stops the loop; rows already added stay in the
		// container and the method still returns true.
		return true;
	}
	}
}
