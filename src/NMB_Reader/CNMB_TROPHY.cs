/*
 * Loads a trophy table from an NMB binary stream into the inherited container as CTROPHY rows, and
 * can reset the Goal of each loaded row. Open_File validates the header string and two version
 * numbers, moves past the class name, then reads eight Int32 values per row.
 */
using UnityEngine;
using System.IO;
/*
 * trophy.nmb Reader!
 */
namespace NMB_Reader
{
	public sealed class CNMB_TROPHY : CNMB
	{
	public CNMB_TROPHY()
	{
		m_nFieldCount = 8;
		this.m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_TROPHY;
	}
	/// <summary>
	/// Sets Goal to 0 on every loaded row and leaves the other seven fields as read; with an empty
	/// container it does nothing.
	/// </summary>
	public void ResetGoal()
	{
		foreach(CommonVariables.CTROPHY _data in m_Container)
		{
			_data.Goal = 0;
		}
	}
	
	
	public override bool Open_File(BinaryReader reader)
	{

		// A null reader fails before Clear runs, so previously loaded rows are kept.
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


		byte nClassNameSize = reader.ReadByte();
		string sClassName = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nClassNameSize));



		// Each row is eight consecutive Int32 values, 32 bytes, so a count of 3 consumes 96 bytes
		// after this field.
		int nRowCount = reader.ReadInt32();

		try
		{
			CommonVariables.CTROPHY _cData = null;
			for (int i=0;i<nRowCount;i++)
			{
				using (_cData = new CommonVariables.CTROPHY())
				{
					if(_cData == null)
						return false;
				}

				for (byte j=0;j<m_nFieldCount;j++)
				{
					switch(j)
					{
					// The field order in the stream is fixed by j: Goal first, then Id through
					// Pp_id_real, and Point last.
					case 0:		_cData.Goal  = reader.ReadInt32();		break;
					case 1:		_cData.Id = reader.ReadInt32();		break;
					case 2:		_cData.Title  = reader.ReadInt32();		break;
					case 3:		_cData.Before_desc = reader.ReadInt32();	break;
					case 4:		_cData.After_desc = reader.ReadInt32();	break;
					case 5:		_cData.Pp_id_qa = reader.ReadInt32();		break;
					case 6:		_cData.Pp_id_real  = reader.ReadInt32();	break;
					case 7:		_cData.Point  = reader.ReadInt32();		break;
					}
				}
				
				m_Container.Add(_cData);

			}
		}

		catch(EndOfStreamException)
		{
		}


		// A stream that ends early keeps the rows read so far and still returns true.
		return true;
	}

	}
}
