/*
 * Loads encrypted shop-item tables and draws their rows with IMGUI text fields. Each sealed
 * subclass sets the file type, the expected class name and a field count in its constructor. It
 * also supplies AllocateShopItemRow, so the shared Open_File creates rows of its own row type.
 * Open_NMBFile decrypts the bytes, checks two version numbers and hands the reader to Open_File,
 * which matches the class name, reads the row count and lets each row parse itself through
 * ReadNmbFile. GUI_Draw_Data walks the loaded rows and calls the virtual Draw_Data, where each
 * subclass draws the common columns and then its own.
 */
using System.IO;
using UnityEngine;



namespace NMB_Reader
{
	/*
	 * Shop() – PP미사용 현금성 아이템 테이블
	 */
	
	public abstract class CXLSX_Common_ShopItemRow : CNMB
	{
		/// <summary>
		/// Per-subclass field count, copied into m_nFieldCount by each constructor; the shared
		/// Open_File below does not read it.
		/// </summary>
		public int	ShopItemFieldCount;
		/// <summary>
		/// Default name, replaced in every subclass constructor. Open_File requires the name stored
		/// in the stream to equal this value exactly, so a VCash reader rejects a Stamina table.
		/// </summary>
		public string ClassName =  "Common_ShopItemRow";
		
		protected CXLSX_Common_ShopItemRow(){}
		
		/// <summary>
		/// Factory for one empty row. The runtime type it returns decides how ReadNmbFile parses
		/// that row and which cast in the subclass Draw_Data succeeds.
		/// </summary>
		protected abstract CommonVariables.Common_ShopItemRow AllocateShopItemRow();
		
		/// <summary>
		/// Draw_Data is virtual, so each row is drawn by the subclass override with its extra
		/// columns, not just the common ones.
		/// </summary>
		public override void GUI_Draw_Data()
		{
			foreach (CommonVariables.Common_ShopItemRow cData in this.m_Container)
			{
				Draw_Data(cData);
			}
		}
		
		/// <summary>
		/// Draws the nine common columns with fixed pixel widths and opens no layout group itself.
		/// The subclasses call BeginHorizontal before calling it, so these columns and their own
		/// extra columns share one line.
		/// </summary>
		public virtual void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.TextField(shopItemRow.Item_key_id.ToString(), GUILayout.Width(40), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.Local_name, GUILayout.Width(80), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.Currency_type, GUILayout.Width(40), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.Price_org.ToString(), GUILayout.Width(40), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.PP_id.ToString(), GUILayout.Width(40), GUILayout.Height(20));		
			GUILayout.TextField(shopItemRow.Inapp_id, GUILayout.Width(240), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.Display_yn, GUILayout.Width(20), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.List_order.ToString(), GUILayout.Width(30), GUILayout.Height(20));
			GUILayout.TextField(shopItemRow.Res_name, GUILayout.Width(150), GUILayout.Height(20));
		}
		
		/*
		 * Open nmb file
		 */
		public bool Open_NMBFile(byte[] bytes)
		{
			// Decrypt turns the raw bytes into a stream; the version check and all parsing below
			// read the decrypted data.
			MemoryStream decryptedStream = Olympic_ShopItem_DES.Instance.Decrypt( bytes );
			using (BinaryReader reader = new BinaryReader(decryptedStream, System.Text.Encoding.UTF8))
			{
				// In this format the two version numbers come first, with no header string.
				// Open_File expects the reader positioned right after them, at the class-name
				// length byte.
				int nVersionCheck1 = reader.ReadInt32();
				int nVersionCheck2 = reader.ReadInt32();

				if(nVersionCheck1 != CommonVariables.global.g_nVersion1
					|| nVersionCheck2 != CommonVariables.global.g_nVersion2	)
				{
					Debug.LogError("Open_NMBFile - Not match version. Check version!!");
					return false;
				}
				
				// Open_File does not repeat the version check, so calling it directly instead of
				// through this method skips that check.
				bool isOpen = Open_File(reader);
				reader.Close();
				return isOpen;
			}
		}
		
		/*
		 * Open file
		 */
		public override bool Open_File(BinaryReader reader)
		{
			if(reader == null) 
			{
				// A null reader is logged with the class name and rejected before the container is
				// cleared, so earlier rows remain.
				Debug.LogError(ClassName + " - Open_File() - Invalid reader");
				return false;
			}
			
			if(m_Container != null)
			{
				// Clearing first makes a reload replace the rows rather than append to them; rows
				// added before a later failure are not removed.
				m_Container.Clear();
			}
			
			// The class name is a one-byte length followed by that many UTF-8 bytes, so a stored
			// name can be at most 255 bytes.
			byte nClassNameSize = reader.ReadByte();
			string sClassName = CommonVariables.global.utf_8.GetString(reader.ReadBytes(nClassNameSize));
			
			if(sClassName.Equals(ClassName) == false)
			{
				Debug.LogError(ClassName + " - Open_File() - Class ERROR - / open_ClassName : " + sClassName);
				return false;
			}
			
			// A count of zero or less reads no rows and returns true with an empty container.
			int nTotalRead = reader.ReadInt32();
			
			for (int i = 0; i < nTotalRead; ++i)
			{
				// A new row is made on each pass by the subclass factory, so every stored row is a
				// separate object of that subclass's row type.
				CommonVariables.Common_ShopItemRow cData = this.AllocateShopItemRow();
				
				int nResult = cData.ReadNmbFile(ref reader);
				// ReadNmbFile returns 0 on success. Any other value is logged with the row index
				// and stops the load: if row 2 of 5 fails, rows 0 and 1 stay in the container and
				// the method returns false.
				if(nResult == 0)
				{
					m_Container.Add(cData);
				}
				else 
				{
					cData = null;
					Debug.LogError(ClassName + " - ReadNmbFile() - ERROR Code : " + nResult  + " / Cnt : " + i);
					return false;
				}
			}
			
			return true;
		}
	}
	
	public sealed class CXLSX_ShopItemRow_VCash : CXLSX_Common_ShopItemRow
	{
		/// <summary>
		/// Sets the file type, the class name the loader will demand from the stream, and the field
		/// count, all before any load can run.
		/// </summary>
		public CXLSX_ShopItemRow_VCash()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_VCASH;
			ClassName = "ShopItemRow_VCash";
			ShopItemFieldCount = 11;
			m_nFieldCount = ShopItemFieldCount;
		}
		
		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);
				// This cast holds because every row in this reader's container came from its own
				// AllocateShopItemRow; a row of any other type would throw InvalidCastException.
				CommonVariables.ShopItemRow_VCash vcashRow = (CommonVariables.ShopItemRow_VCash)shopItemRow;
				GUILayout.TextField(vcashRow.VCash_recharge.ToString(), GUILayout.Width(60), GUILayout.Height(20));
			}
			GUILayout.EndHorizontal();
		}
		
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_VCash();
		}
	}
	
	public sealed class CXLSX_ShopItemRow_Stamina : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Stamina()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_STAMINA;
			ClassName = "ShopItemRow_Stamina";
			ShopItemFieldCount = 11;
			m_nFieldCount = ShopItemFieldCount;
		}
		
		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);
				
				CommonVariables.ShopItemRow_Stamina staminaRow = (CommonVariables.ShopItemRow_Stamina)shopItemRow;
				// Stamina rows add one column, the stamina amount, after the nine common ones.
				GUILayout.TextField(staminaRow.Add_stamina_cnt.ToString(), GUILayout.Width(40), GUILayout.Height(20));
			}
			GUILayout.EndHorizontal();
		}
		
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_Stamina();
		}
	}
	
	public sealed class CXLSX_ShopItemRow_Character : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Character()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_CHARACTER;
			ClassName = "ShopItemRow_Character";
			ShopItemFieldCount = 29;
			m_nFieldCount = ShopItemFieldCount;
		}

		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);
				
				// Character rows add nineteen columns after the common nine: current and max
				// values for six stats, max stamina, gender, face, hair and make-up ids, name and
				// local code.
				CommonVariables.ShopItemRow_Character  characterRow = (CommonVariables.ShopItemRow_Character )shopItemRow;
				GUILayout.TextField(characterRow.Str.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Str_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Bal.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Bal_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Agi.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Agi_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Acc.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Acc_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Flx.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Flx_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Mnd.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Mnd_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Stamina_max.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Gender, GUILayout.Width(60), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Face_id.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Hair_id.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Make_up_id.ToString(), GUILayout.Width(40), GUILayout.Height(20));		
				GUILayout.TextField(characterRow.Chr_name, GUILayout.Width(60), GUILayout.Height(20));
				GUILayout.TextField(characterRow.Local_cd, GUILayout.Width(40), GUILayout.Height(20));
			}
			GUILayout.EndHorizontal();
		}

		
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_Character();
		}
	}
	
	public sealed class CXLSX_ShopItemRow_Consume : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Consume()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_CONSUME;
			ClassName = "ShopItemRow_Consume";
			ShopItemFieldCount = 14;
			m_nFieldCount = ShopItemFieldCount;
		}
		
		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);
				
				CommonVariables.ShopItemRow_Consume  consumeRow = (CommonVariables.ShopItemRow_Consume )shopItemRow;
				// Consume rows add four columns: recommend flag, product amount, target type and
				// exp count.
				GUILayout.TextField(consumeRow.Recommend_yn, GUILayout.Width(20), GUILayout.Height(20));
				GUILayout.TextField(consumeRow.Product_Amount.ToString(), GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(consumeRow.Add_target_type, GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(consumeRow.Add_exp_cnt.ToString(), GUILayout.Width(40), GUILayout.Height(20));
			}
			GUILayout.EndHorizontal();
		}
		
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_Consume();
		}
	}
	
	public sealed class CXLSX_ShopItemRow_Stat : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Stat()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_STAT;
			ClassName = "ShopItemRow_Stat";
			ShopItemFieldCount = 14;
			m_nFieldCount = ShopItemFieldCount;
		}
		
		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);
				
				CommonVariables.ShopItemRow_Stat  statRow = (CommonVariables.ShopItemRow_Stat )shopItemRow;
				// Stat rows add four columns: recommend flag, target type, stat type and stat
				// amount.
				GUILayout.TextField(statRow.Recommend_yn, GUILayout.Width(20), GUILayout.Height(20));
				GUILayout.TextField(statRow.Add_target_type, GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(statRow.Add_stat_type, GUILayout.Width(40), GUILayout.Height(20));
				GUILayout.TextField(statRow.Add_stat_cnt.ToString(), GUILayout.Width(40), GUILayout.Height(20));		
			}
			GUILayout.EndHorizontal();
		}
		
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_Stat();
		}
	}
	
	public sealed class CXLSX_ShopItemRow_GameOpen : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_GameOpen()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_GAMEOPEN;
			ClassName = "ShopItemRow_GameOpen";
			ShopItemFieldCount = 13;
			m_nFieldCount = ShopItemFieldCount;
		}
		
		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);

				CommonVariables.ShopItemRow_GameOpen gameOpenRow = (CommonVariables.ShopItemRow_GameOpen)shopItemRow;
				// Game-open rows add three columns: recommend flag, open type and the game opened.
				GUILayout.TextField(gameOpenRow.Recommend_yn, GUILayout.Width(20), GUILayout.Height(20));
				GUILayout.TextField(gameOpenRow.Game_open_type, GUILayout.Width(120), GUILayout.Height(20));
				GUILayout.TextField(gameOpenRow.Open_game, GUILayout.Width(50), GUILayout.Height(20));			
			}
			GUILayout.EndHorizontal();
		}
		
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_GameOpen();
		}
	}
	
	public sealed class CXLSX_ShopItemRow_Wear : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Wear()
		{
			m_eFileType = CommonVariables.ENUM_FILETYPE.EFT_SHOP_WEAR;
			ClassName = "ShopItemRow_Wear";
			ShopItemFieldCount = 23;
			m_nFieldCount = ShopItemFieldCount;
		}
		
		public override void Draw_Data(CommonVariables.Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal();
			{
				base.Draw_Data(shopItemRow);

				CommonVariables.ShopItemRow_Wear wearRow = (CommonVariables.ShopItemRow_Wear)shopItemRow;
				// Wear rows add thirteen columns: recommend and basic flags, wear type, game
				// group, mesh index, gender, six stat bonuses and max stamina.
				GUILayout.TextField(wearRow.Recommend_yn, GUILayout.Width(20), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Basic_yn, GUILayout.Width(20), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Wear_type, GUILayout.Width(70), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Wear_Game_group, GUILayout.Width(100), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Mesh_index.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Gender, GUILayout.Width(60), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Str.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Bal.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Agi.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Acc.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Flx.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Mnd.ToString(), GUILayout.Width(30), GUILayout.Height(20));
				GUILayout.TextField(wearRow.Stamina_max.ToString(), GUILayout.Width(30), GUILayout.Height(20));
			}
			GUILayout.EndHorizontal();
		}
		
		/// <summary>
		/// Returns a ShopItemRow_Wear, so Open_File fills this reader's container only with wear
		/// rows, and the cast in Draw_Data above always matches.
		/// </summary>
		protected override CommonVariables.Common_ShopItemRow AllocateShopItemRow()
		{
			return new CommonVariables.ShopItemRow_Wear();
		}
	}

}
