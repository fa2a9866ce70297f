/*
 * Turns JSON response strings from the game server into the program's data objects, using
 * LitJson's forward-only JsonReader. Every public parse…FromJsonString method except the string
 * and bool readers first runs Check_ResultSuccess on the whole string. That call records the
 * server's result code in Data_NetWork.instance.errorMsg and rejects known error codes. Each parse
 * method then starts a fresh reader with Util_Network.Check_StartParse and expects the first
 * property to be "value". The Get_ methods each consume one object or array from the reader they
 * share with their caller, filling fields by property name, and list methods call an element
 * method until it returns null. Because the reader only moves forward, each helper must stop on
 * the last token it owns, so the caller's next Read lands on the following property.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Has no fields, so one instance can serve any number of responses. The only shared state it
/// touches is Data_NetWork.instance.errorMsg, written by Check_ResultSuccess.
/// </summary>
public class NWParser
{

	public NWParser ()
	{
	}

	//로그인
	public logData parseLoginFromJsonString (string jsonString)
	{

		// A login result is returned only when the result code passes Check_ResultSuccess, the
		// start check succeeds and the first property is "value" holding an object. Every other
		// shape returns null, so a caller can tell a rejected code from a malformed body only by
		// reading errorMsg.
		LitJson.JsonReader reader = new LitJson.JsonReader (jsonString);
		logData data = new logData ();
		// The result check parses the whole string separately through JsonMapper, so it works on
		// the full text while the reader built above has not yet been advanced.
		if (!Check_ResultSuccess (jsonString, "result_msg")) {
			return null;
		}

		if (!Util_Network.Check_StartParse (reader)) {
			return null;
		}

		// After Check_StartParse succeeds, the reader's current value is compared with "value".
		// Any other first name falls through to the final return null.
		if (reader.Value.Equals ("value")) {
			// Moves from the "value" name onto its content. From here each Read in the loop lands
			// either on a property name or on the object's closing brace.
			reader.Read ();
			if (reader.Token == JsonToken.ObjectStart) {
				while (reader.Read()) {
					if (reader.Token == JsonToken.ObjectEnd) {
						//JSONStringer{}은 이 라인에서 벗어난다.
						break;
					}
					else if (reader.Value.Equals ("member_id")) {
						// The loop stays aligned only because each Util_Network getter consumes
						// the value after the name it was called on. The next Read therefore
						// yields the following property name, not that value.
						data.member_id = Util_Network.Get_long (reader);
					}
					else if (reader.Value.Equals ("pp_id")) {
						data.pp_id = Util_Network.Get_long (reader);
					}
					else if (reader.Value.Equals ("token")) {
						data.token = Util_Network.Get_String (reader);
					}
					else if (reader.Value.Equals ("check_yn")) {
						data.check_yn = Util_Network.Get_String (reader);
					}
					else if (reader.Value.Equals ("pack")) {
						// The nested "pack" object is walked inline with its own loop. Its break
						// leaves the reader on the pack's closing brace, so the outer loop's next
						// Read continues with the login object's next property instead of ending
						// early. If "pack" is not an object, this single Read has already consumed
						// its value.
						reader.Read ();
						if (reader.Token == JsonToken.ObjectStart) {
							while (reader.Read ()) {
								if (reader.Token == JsonToken.ObjectEnd) {
									//JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("pack")의 '}'에 와있다
									break;
								}
								else if (reader.Value.Equals ("package_id")) {
									data.pack.package_id = Util_Network.Get_long (reader);
								}
								else if (reader.Value.Equals ("app_store")) {
									data.pack.app_store = Util_Network.Get_String (reader);
								}
								else if (reader.Value.Equals ("app_store_url")) {
									data.pack.app_store_url = Util_Network.Get_String (reader);
								}
								else if (reader.Value.Equals ("version")) {
									data.pack.version = Util_Network.Get_String (reader);
								}
								else if (reader.Value.Equals ("force_update_yn")) {
									data.pack.force_update_yn = Util_Network.Get_String (reader);
								}
								else {
									// An unrecognised pack property is passed over by reading its
									// value token, which keeps the next Read on a name.
									reader.Read ();
								}
							}
						}
					}
					else if (reader.Value.Equals ("check")) {
						// The "check" array is read by calling Get_Check once per element. isLoop
						// never changes, so the loop ends only through one of its breaks.
						bool isLoop = true;
						reader.Read ();
						if (reader.Token == JsonToken.ArrayStart) {
							while (isLoop) {
								if (reader.Token == JsonToken.ArrayEnd) {
									//LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
									break;
								}
								
								Check item = null;
								// Get_Check makes the Read that moves past the previous element.
								// When it meets the closing bracket instead of an object it
								// returns null, which ends the loop, so an empty array adds
								// nothing to data.check.
								item = Get_Check (reader);
								if (item != null) {
									data.check.Add (item);
								}
								else {
									break;
								}
							}
						}
						else {
							// When "check" holds anything other than an array, such as null, the
							// list becomes null. The Read above has already consumed that value,
							// so the outer loop stays aligned.
							data.check = null;
						}
					}
					else {
						// Any other login property is stepped over with one Read, so its value is
						// not mistaken for the next property name.
						reader.Read ();
					}
				}
				// Reached at the closing brace of "value", or when Read reports the end of input.
				// Fields missing from the response keep whatever a new logData holds.
				return data;
			}
		}
		return null;
	}
    //파트너사 한 가지 결과만 가져올때(스트링)
    public string parseStringResultGetFromJsonString(string jsonString)
    {

        // Unlike most entry points, this one skips Check_ResultSuccess. errorMsg keeps whatever
        // the previous call set, and a body carrying an error code is read like any other. null
        // means the start check failed or the first property was not "value".
        string data = null;
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);
        if (!Util_Network.Check_StartParse(reader))
        {
            return null;
        }

        if (reader.Value.Equals("value"))
        {
            // Get_String reads the token after "value". Nothing after it in the document is
            // examined.
            data = Util_Network.Get_String(reader);
            return data;
        }

        return null;
    }

	//스테이지 경쟁 리스트 가져옴.
	public List<BestRecord> parseCompetitorsListFromJsonString (string jsonString)
	{
		// Builds the list from a "value" array of BestRecord objects. A non-array "value" returns
		// null, while an empty array yields an empty list.
		bool isLoop = true;
		LitJson.JsonReader reader = new LitJson.JsonReader (jsonString);
		List<BestRecord> data = new List<BestRecord> ();
		if (!Check_ResultSuccess (jsonString, "result_msg")) {
			return null;
		}

		if (!Util_Network.Check_StartParse (reader)) {
			return null;
		}

		if (reader.Value.Equals ("value")) {
			reader.Read ();
			if (reader.Token == JsonToken.ArrayStart) {
				while (isLoop) {
					if (reader.Token == JsonToken.ArrayEnd) {
						//LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
						break;
					}
					
					BestRecord item = null;
					// Get_BestRecord reads the next token itself, so the closing bracket, or any
					// element that is not an object, makes it return null and stops the loop.
					// Elements after a non-object entry are not read.
					item = Get_BestRecord (reader);
					if (item != null) {
						data.Add (item);
					}
					else {
						break;
					}
				}
			}
			else {
				// This null, rather than an empty list, signals that "value" was present but was
				// not an array.
				return null;
			}
			return data;
		}
		return null;
	}

	//이벤트@보상리스트 가져옴.
	public List<ReWard> parseRewardListFromJsonString (string jsonString)
	{
		LitJson.JsonReader reader = new LitJson.JsonReader (jsonString);
		List<ReWard> data = new List<ReWard> ();
		if (!Check_ResultSuccess (jsonString, "result_msg")) {
			return null;
		}

		if (!Util_Network.Check_StartParse (reader)) {
			return null;
		}

		if (reader.Value.Equals ("value")) {
			// Get_RewardItemList performs the Read from the "value" name and returns null for a
			// non-array and an empty list for []. That result is passed straight back.
			data = Get_RewardItemList (reader);
			return data;
		}

		return null;
	}

    //파트너사 한 가지 결과만 가져올때(논리)
    public bool parseBoolResultGetFromJsonString(string jsonString)
    {

        // Follows the same flow as the string reader, with no result-code check. false is returned
        // both for a genuine false value and for a body that does not start with "value", so false
        // alone does not tell the two apart.
        bool data = false;
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        if (!Util_Network.Check_StartParse(reader))
        {
            return false;
        }

        if (reader.Value.Equals("value"))
        {
            data = Util_Network.Get_Bool(reader);
            return data;
        }

        return false;
    }
    //쿠폰(1개만)
    public CouPon parseGet_CoponFromJsonString(string jsonString)
    {

        // A single coupon is expected directly under "value". If that value is not an object,
        // Get_Copon returns null and the null is passed through.
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);
        CouPon data = new CouPon();
        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(reader))
        {
            return null;
        }

        if (reader.Value.Equals("value"))
        {
            data = Get_Copon(reader);
            return data;
        }

        return null;
    }
	//리더보드weekly용 리스트
	public List<WeeklyLbNew> parseWeeklyLbNewFromJsonString (string jsonString)
	{
		
		// Returns null for a rejected result code or when "value" is not an array. Otherwise it
		// returns the list that Get_WeeklyLbNewList builds, in server order.
		LitJson.JsonReader reader = new LitJson.JsonReader (jsonString);
		List<WeeklyLbNew> data = new List<WeeklyLbNew> ();
		if (!Check_ResultSuccess (jsonString, "result_msg")) {
			return null;
		}

		if (!Util_Network.Check_StartParse (reader)) {
			return null;
		}
		if (reader.Value.Equals ("value")) {
			data = Get_WeeklyLbNewList (reader);
			return data;
		}
		
		return null;
	}
	//리더보드weekly용(결과포함)
	public WeeklyLbResultNew parseWeeklyLbResultNewFromJsonString (string jsonString)
	{
		
		// Unlike the login parser, a "value" that is not an object still returns an empty
		// WeeklyLbResultNew rather than null, because the return sits outside the ObjectStart
		// test.
		LitJson.JsonReader reader = new LitJson.JsonReader (jsonString);
		WeeklyLbResultNew data = new WeeklyLbResultNew ();
		if (!Check_ResultSuccess (jsonString, "result_msg")) {
			return null;
		}
		
		if (!Util_Network.Check_StartParse (reader)) {
			return null;
		}
		
		if (reader.Value.Equals ("value")) {
			reader.Read ();
			if (reader.Token == JsonToken.ObjectStart) {
				while (reader.Read()) {
					if (reader.Token == JsonToken.ObjectEnd) {
						//JSONStringer{}은 이 라인에서 벗어난다.
						break;
					}
					else if (reader.Value.Equals ("rank")) {
						// "rank" holds one entry object read by Get_WeeklyLbNew, and "ranks" holds
						// the array read by Get_WeeklyLbNewList. Both helpers make their own Read
						// from the property name, so no Read is needed here.
						data.rank = Get_WeeklyLbNew (reader);
					}
					else if (reader.Value.Equals ("ranks")) {
						data.ranks = Get_WeeklyLbNewList (reader);
					}
					else {
						reader.Read ();
					}
				}
			}
			// Fields absent from the response stay as a new WeeklyLbResultNew has them. A
			// non-array "ranks" leaves data.ranks null.
			return data;
		}
		
		return null;
	}
	//리더보드 캐릭터용(결과포함)
	public CharacterLbResult parseCharacterLbResultFromJsonString (string jsonString)
	{
		
		// Mirrors the weekly result parser with CharacterLb entries: "rank" is one object and
		// "ranks" an array. A non-object "value" still returns an empty result.
		LitJson.JsonReader reader = new LitJson.JsonReader (jsonString);
		CharacterLbResult data = new CharacterLbResult ();
		if (!Check_ResultSuccess (jsonString, "result_msg")) {
			return null;
		}
		
		if (!Util_Network.Check_StartParse (reader)) {
			return null;
		}
		
		if (reader.Value.Equals ("value")) {
			reader.Read ();
			if (reader.Token == JsonToken.ObjectStart) {
				while (reader.Read()) {
					if (reader.Token == JsonToken.ObjectEnd) {
						//JSONStringer{}은 이 라인에서 벗어난다.
						break;
					}
					else if (reader.Value.Equals ("rank")) {
						data.rank = Get_CharacterLb (reader);
					}
					else if (reader.Value.Equals ("ranks")) {
						// If "ranks" is not an array, Get_CharacterLbList returns null and
						// data.ranks becomes null instead of an empty list.
						data.ranks = Get_CharacterLbList (reader);
					} else {
						reader.Read ();
					}
				}
			}
			return data;
		}
		
		return null;
	}

	//파싱 서버에서 출력된 Error를 판단.
	public static bool Check_ResultSuccess (string jsonStr, string resultKey)
	{
		
		// These result codes mark a request the server received but failed. The comparison below
		// is exact and case-sensitive, so a code is rejected only if it matches one of these
		// strings character for character.
		string[] errorCodes = {
			"API_ERR_REQ_WRONG",
			"API_ERR_EXEC",
			"INVALID_AUTH_TOKEN",
			"INVALID_LOGIN_INFO",
			"ALEADY_USED_COUPON",
			"NOT_EXISTS_COUPON",
			"NOT_REWARD_TARGET",
			"ALEADY_GET_REWARD",
			"NOT_EXISTS_REMAIN_REWARD",
			"CHARACTER_MAKE_ONLY_THREE",
			"STAMINA_ONLY_COUNT_OUT",
			"OTHER_CHARACTER_USING_ITEM",
			"DUPLICATED_CONSUME_TYPE",
			"CHARACTER_NOT_EXISTS",
			"INVALID_GAME_AUTH_PRODUCT_DATA",
			"DUPLICATED_ITEM",
			"ITEM_NOT_EXISTS",
			"ITEM_NOT_EXISTS_IN_INVENTORY",
			"SHORTAGE",
			"EXPECT_ABUSING"
		};
		
		string resultCode = string.Empty;
		// errorMsg is cleared before parsing. If ToObject or the key lookup throws, the shared
		// field is left empty rather than holding the previous response's code.
		Data_NetWork.instance.errorMsg = string.Empty;
		// Parses the entire response into a JsonData tree just to read one key. The caller's
		// streaming reader then parses the same text a second time.
		LitJson.JsonData jsonObj = LitJson.JsonMapper.ToObject (jsonStr);
		// The code is read as a string. A non-string value under resultKey cannot pass through this
		// cast.
		resultCode = (string)jsonObj [resultKey];
		// errorMsg keeps the raw code for every outcome, including "API_OK", so a caller can see
		// why a parse method returned null.
		Data_NetWork.instance.errorMsg = resultCode;

		if (resultCode.Equals ("API_OK")) {
			//통신 OK일 때.
			return true;
		}
		
		// Worked cases: "API_OK" has already returned true above, and "SHORTAGE" matches an entry
		// here and returns false. A code missing from the table skips this loop and returns true,
		// so only the listed codes count as failures.
		for (int i =0; i<errorCodes.Length; i++) {
			if (resultCode.Equals (errorCodes [i])) {
				//통신성공은 했지만 중간에 Error가 걸린경우
				return false;
			}
		}

		//참을 리턴하는게 기본.
		return true;
	}
    ////////파싱
    //전적 도전
    public Check Get_Check(LitJson.JsonReader reader)
    {
        // Element parsers share one pattern. The first Read moves from the property name, or from
        // the previous element, onto the next token, which must be ObjectStart. Otherwise null is
        // returned after consuming only that token, and that null is how list loops detect the
        // closing bracket.
        Check data = new Check();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("tem_check_id"))
                {
                    data.tem_check_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("check_message"))
                {
                    data.check_message = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("start_dt"))
                {
                    data.start_dt = Util_Network.Get_DataTime(reader);
        }
                else if (reader.Value.Equals("end_dt"))
                {
                    data.end_dt = Util_Network.Get_DataTime(reader);
        }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else
                {
                    // Unrecognised keys in a check entry are stepped over with one Read, which
                    // consumes the value after the name.
                    reader.Read();
                }
            }

            // Returned at the entry's closing brace, leaving the reader on that brace for the
            // caller's next Read.
            return data;
        }
        return null;
    }

    //캐릭터
    public ChaData Get_Character(LitJson.JsonReader reader)
    {
        // Parses a character object that includes two nested structures handled by helpers:
        // "items" as an array of owned wear items and "stat" as one Stat object.
        ChaData data = new ChaData();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("character_id"))
                {
                    data.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    data.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("name"))
                {
                    data.name = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("max_stamina"))
                {
                    data.max_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_stamina"))
                {
                    data.cur_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_level"))
                {
                    data.max_level = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_level"))
                {
                    data.cur_level = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_exp"))
                {
                    data.cur_exp = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    data.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("sex"))
                {
                    data.sex = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("last_stamina_upd_dt"))
                {
                    data.last_stamina_upd_dt = Util_Network.Get_DataTime(reader);
                }

                else if (reader.Value.Equals("member_charged_character_id"))
                {
                    data.member_charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("items"))
                {
                    // Get_MemberWearItemList starts with its own Read from the "items" name. It
                    // returns null when the value is not an array, and that null is stored in
                    // memberwearitem.
                    data.memberwearitem = Get_MemberWearItemList(reader);
                }
                else if (reader.Value.Equals("stat"))
                {
                    // Get_Stat likewise reads past the "stat" name and stops on the stat object's
                    // closing brace, so this loop's next Read reaches the character's next
                    // property.
                    data.stat = Get_Stat(reader);
                }
                else
                {
                    reader.Read();
                }
            }

            // A character JSON without "items" or "stat" leaves those members as a new ChaData has
            // them.
            return data;
        }
        return null;
    }

    //스테이지 보팅 리스트
    public BestRecord Get_BestRecord(LitJson.JsonReader reader)
    {
        // Reads one record object from the competitor list. Fields absent from the JSON keep the
        // values of a freshly constructed BestRecord.
        BestRecord data = new BestRecord();
        reader.Read();
        //원래 난이도는 character_str라는 명칭이였음.
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("character_id"))
                {
                    data.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    data.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_id"))
                {
                    data.pp_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("record"))
                {
                    data.record = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("character_str"))
                {
                    data.character_str = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("result"))
                {
                    data.result = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("key"))
                {
                    data.key = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("data"))
                {
                    data.data = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    data.member_id = Util_Network.Get_long(reader);
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }

    //플레이로그
    public PlayLogSummary Get_PlayLogSummary(LitJson.JsonReader reader)
    {
        // The counts under first_cnt through fifth_cnt and total_cnt are copied as sent. Nothing
        // here checks that the five counts add up to total_cnt.
        PlayLogSummary data = new PlayLogSummary();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("character_id"))
                {
                    data.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    data.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("first_cnt"))
                {
                    data.first_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("second_cnt"))
                {
                    data.second_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("third_cnt"))
                {
                    data.third_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("fourth_cnt"))
                {
                    data.fourth_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("fifth_cnt"))
                {
                    data.fifth_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("total_cnt"))
                {
                    data.total_cnt = Util_Network.Get_long(reader);
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }

    //착용아이템
    public WearItem Get_Wearitem(LitJson.JsonReader reader)
    {
        // A catalogue wear item. The add_ values are read as longs, and the nested "local" object
        // is parsed inline below rather than through a helper.
        WearItem data = new WearItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("wear_id"))
                {
                    data.wear_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("type"))
                {
                    data.type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    data.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("sex"))
                {
                    data.sex = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    data.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("basic_yn"))
                {
                    data.basic_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_max_stamina"))
                {
                    data.add_max_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_str"))
                {
                    data.add_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_bal"))
                {
                    data.add_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_agi"))
                {
                    data.add_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_acc"))
                {
                    data.add_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_flx"))
                {
                    data.add_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_mnd"))
                {
                    data.add_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    data.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("set_type"))
                {
                    data.set_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("mesh_resources"))
                {
                    data.mesh_resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    data.list_order = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("local"))
                {
                    // Steps from the "local" name to its value. An object has its fields written
                    // into data.local. Any other value, such as null, is consumed by this Read
                    // alone and the local fields stay unchanged.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("local")의 '}‘에 와있다
                    break;
                }
                            else if (reader.Value.Equals("wear_id"))
                            {
                                data.local.wear_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                data.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                data.local.name = Util_Network.Get_String(reader);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //착용아이템 - 리스트
    public Dictionary<int, WearItem> Get_WearitemList(LitJson.JsonReader reader)
    {
        // Collects catalogue wear items into a dictionary rather than a list. A non-array value
        // returns null, and an empty array gives an empty dictionary.
        bool isLoop = true;
        Dictionary<int, WearItem> data = new Dictionary<int, WearItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                WearItem item = null;
                item = Get_Wearitem(reader);
                if (item != null)
                {
                    // The key is wear_id cast to int. Dictionary.Add throws ArgumentException when
                    // two items share a key, so a response repeating a wear_id ends the parse with
                    // that exception instead of keeping either entry.
                    data.Add((int)item.wear_id, item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            // null, not an empty dictionary, signals that the value under the property was not an
            // array.
            return null;
        }

        return data;
    }
    //보유한 착용아이템 - 리스트
    public List<MemberWearItem> Get_MemberWearItemList(LitJson.JsonReader reader)
    {
        // Owned wear items are parsed token by token instead of through an element helper.
        // ObjectStart creates a fresh element, property names fill it, and ObjectEnd appends it.
        // The nested "item" object is consumed entirely by Get_Wearitem, including its closing
        // brace, so the only ObjectEnd this loop sees belongs to the element itself.
        MemberWearItem element = null;
        List<MemberWearItem> data = new List<MemberWearItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                // Because this loop reads tokens directly, the closing bracket reaches this test
                // and ends the walk. For an empty array that happens on the first pass and gives
                // an empty list.
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    element = null;
                    element = new MemberWearItem();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    // An element is added only when its closing brace arrives. If the input ends
                    // before that brace, the partly filled element is left out and the list so far
                    // is returned.
                    data.Add(element);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    // Relies on the array holding only objects, so that an ObjectStart has created
                    // element before any property name arrives.
                    element.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_wear_id"))
                {
                    element.member_wear_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("wear_id"))
                {
                    element.wear_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    element.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    element.pp_pay_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("reward_id"))
                {
                    element.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    element.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    element.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_charged_character_id"))
                {
                    element.member_charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // Get_Wearitem advances from the "item" name onto the nested object and
                    // returns null if the value is not an object, leaving element.item null.
                    element.item = Get_Wearitem(reader);
                }
                else
                {
                    reader.Read();
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }

    //소모 아이템
    public ConsumeItem Get_ConsumeItem(LitJson.JsonReader reader)
    {
        // consume_cnt alone is read through Get_int. Every other number in this object goes
        // through Get_long.
        ConsumeItem data = new ConsumeItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("consume_id"))
                {
                    data.consume_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    data.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("target_type"))
                {
                    data.target_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    data.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("stat_type"))
                {
                    data.stat_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_stat"))
                {
                    data.add_stat = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("consume_cnt"))
                {
                    data.consume_cnt = Util_Network.Get_int(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    data.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    data.list_order = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("local"))
                {
                    // Handles "local" inline, keyed by consume_id. The inner break leaves the
                    // reader on the local object's brace, so the consume item's own loop goes on
                    // with its next property.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("local")의 '}‘에 와있다
                    break;
                }
                            else if (reader.Value.Equals("consume_id"))
                            {
                                data.local.consume_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                data.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                data.local.name = Util_Network.Get_String(reader);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //소모아이템 - 리스트
    public Dictionary<int, ConsumeItem> Get_ConsumeItemList(LitJson.JsonReader reader)
    {
        // Builds the consumable catalogue as a dictionary. A value that is not an array returns
        // null.
        bool isLoop = true;
        Dictionary<int, ConsumeItem> data = new Dictionary<int, ConsumeItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                ConsumeItem item = null;
                item = Get_ConsumeItem(reader);
                if (item != null)
                {
                    // Keyed by consume_id cast to int. A response listing the same consume_id
                    // twice makes Add throw, and no dictionary is returned.
                    data.Add((int)item.consume_id, item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }
    //소유한소모아이템 - 리스트
    public List<MemberConsumeItem> Get_MemberConsumeItemList(LitJson.JsonReader reader)
    {
        // Uses the same token-by-token scheme as Get_MemberWearItemList, adding remain_cnt and
        // taking its nested "item" from Get_ConsumeItem.
        MemberConsumeItem element = null;
        List<MemberConsumeItem> data = new List<MemberConsumeItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                // A new element is created at each ObjectStart instead of reusing the old one, so
                // objects already appended to data are not altered by later properties.
                if (reader.Token == JsonToken.ObjectStart)
                {
                    element = null;
                    element = new MemberConsumeItem();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    data.Add(element);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    element.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_consume_id"))
                {
                    element.member_consume_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("consume_id"))
                {
                    element.consume_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    element.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    element.pp_pay_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("reward_id"))
                {
                    element.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    element.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    element.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("remain_cnt"))
                {
                    element.remain_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // Get_ConsumeItem reads from the "item" name onward and stops on the nested
                    // object's closing brace. That brace is therefore never taken as the end of
                    // the owned element.
                    element.item = Get_ConsumeItem(reader);
                }
                else
                {
                    reader.Read();
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }

    //스텟
    public Stat Get_Stat(LitJson.JsonReader reader)
    {
        // Reads a stat block in which each of the six attributes (str, bal, agi, acc, flx, mnd)
        // comes as max_, cur_ and exp_ values. All eighteen, plus character_id and main_stat, are
        // optional, and unrecognised names are skipped.
        Stat data = new Stat();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("character_id"))
                {
                    data.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("main_stat"))
                {
                    data.main_stat = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("max_str"))
                {
                    data.max_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_str"))
                {
                    data.cur_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_str"))
                {
                    data.exp_str = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("max_bal"))
                {
                    data.max_bal = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("cur_bal"))
                {
                    data.cur_bal = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("exp_bal"))
                {
                    data.exp_bal = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("max_agi"))
                {
                    data.max_agi = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("cur_agi"))
                {
                    data.cur_agi = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("exp_agi"))
                {
                    data.exp_agi = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("max_acc"))
                {
                    data.max_acc = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("cur_acc"))
                {
                    data.cur_acc = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("exp_acc"))
                {
                    data.exp_acc = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("max_flx"))
                {
                    data.max_flx = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("cur_flx"))
                {
                    data.cur_flx = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("exp_flx"))
                {
                    data.exp_flx = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("max_mnd"))
                {
                    data.max_mnd = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("cur_mnd"))
                {
                    data.cur_mnd = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("exp_mnd"))
                {
                    data.exp_mnd = Util_Network.Get_long(reader);

                }
                else
                {
                    reader.Read();
                }
            }

            // Returned on the stat object's closing brace, which the calling loop in Get_Character
            // then reads past.
            return data;
        }
        return null;
    }

    //게임열기 아이템
    public GameOpenItem Get_GameOpenItem(LitJson.JsonReader reader)
    {
        // game_id is read as a string here, as in BestRecord and PlayLogSummary, while the item's
        // own id, game_open_id, is a long.
        GameOpenItem data = new GameOpenItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("game_open_id"))
                {
                    data.game_open_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    data.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("open_type"))
                {
                    data.open_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    data.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    data.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    data.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    data.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    // Inline "local" handling for game-open items. A non-object value is consumed
                    // by this Read, and data.local is left as it was.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("local")의 '}‘에 와있다
                    break;
                }
                            else if (reader.Value.Equals("game_open_id"))
                            {
                                data.local.game_open_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                data.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                data.local.name = Util_Network.Get_String(reader);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //게임열기 아이템 - 리스트
    public Dictionary<int, GameOpenItem> Get_GameOpenItemList(LitJson.JsonReader reader)
    {
        // Builds the game-open catalogue as a dictionary. A non-array value returns null, and an
        // empty array gives an empty dictionary.
        bool isLoop = true;
        Dictionary<int, GameOpenItem> data = new Dictionary<int, GameOpenItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                GameOpenItem item = null;
                item = Get_GameOpenItem(reader);
                if (item != null)
                {
                    // Keyed by game_open_id cast to int. A repeated id makes Add throw an
                    // ArgumentException.
                    data.Add((int)item.game_open_id, item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }
    //스테미너 아이템
    public StaminaItem Get_StaminaItem(LitJson.JsonReader reader)
    {
        // add_stamina and stamina_cnt are both read as longs. As with the other catalogue items,
        // the localized lang and name arrive in a nested "local" object.
        StaminaItem data = new StaminaItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("stamina_id"))
                {
                    data.stamina_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    data.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    data.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_stamina"))
                {
                    data.add_stamina = Util_Network.Get_long(reader);
                }

                else if (reader.Value.Equals("stamina_cnt"))
                {
                    data.stamina_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    data.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    data.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("local")의 '}‘에 와있다
                    break;
                }
                            else if (reader.Value.Equals("stamina_id"))
                            {
                                data.local.stamina_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                data.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                data.local.name = Util_Network.Get_String(reader);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //스테미너 - 리스트
    public Dictionary<int, StaminaItem> Get_StaminaItemList(LitJson.JsonReader reader)
    {
        // Dictionary of stamina items. Element parsing stops at the first value that is not an
        // object, normally the closing bracket.
        bool isLoop = true;
        Dictionary<int, StaminaItem> data = new Dictionary<int, StaminaItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                StaminaItem item = null;
                item = Get_StaminaItem(reader);
                if (item != null)
                {
                    // Keyed by stamina_id cast to int, so two entries with the same stamina_id
                    // make Add throw.
                    data.Add((int)item.stamina_id, item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }

    //보유한 스테미너 - 리스트
    public List<MemberStaminaItem> Get_MemberStaminaItemList(LitJson.JsonReader reader)
    {
        // Built token by token like the other owned-item lists. If the response ends before an
        // element's closing brace, that element is not added and the list so far is returned.
        MemberStaminaItem element = null;
        List<MemberStaminaItem> data = new List<MemberStaminaItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    element = null;
                    element = new MemberStaminaItem();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    data.Add(element);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    element.member_id = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("member_stamina_id"))
                {
                    element.member_stamina_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("stamina_id"))
                {
                    element.stamina_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    element.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    element.pp_pay_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("reward_id"))
                {
                    element.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    element.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    element.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("remain_cnt"))
                {
                    element.remain_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // The nested catalogue entry comes from Get_StaminaItem, which makes its own
                    // Read from the "item" name.
                    element.item = Get_StaminaItem(reader);
                }
                else
                {
                    reader.Read();
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }
    //스탯 아이템
    public StatItem Get_StatItem(LitJson.JsonReader reader)
    {
        // The id lasting_stat_id appears both here and inside "local". The inner value is written
        // to data.local.lasting_stat_id and is not checked against the outer one.
        StatItem data = new StatItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("lasting_stat_id"))
                {
                    data.lasting_stat_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    data.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    data.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("target_type"))
                {
                    data.target_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("stat_type"))
                {
                    data.stat_type = Util_Network.Get_String(reader);

                }
                else if (reader.Value.Equals("add_stat"))
                {
                    data.add_stat = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("stamina_cnt"))
                {
                    data.stamina_cnt = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);

                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    data.recommend_yn = Util_Network.Get_String(reader);

                }
                else if (reader.Value.Equals("list_order"))
                {
                    data.list_order = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("local"))
                {
                    // Inline "local" handling for stat items. The inner loop breaks on the local
                    // object's brace so the outer loop continues with the next stat-item property.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("local")의 '}‘에 와있다
                    break;
                }
                            else if (reader.Value.Equals("lasting_stat_id"))
                            {
                                data.local.lasting_stat_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                data.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                data.local.name = Util_Network.Get_String(reader);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //스탯 - 리스트
    public Dictionary<int, StatItem> Get_StatItemList(LitJson.JsonReader reader)
    {
        // Dictionary of stat items. Returns null when the value is not an array.
        bool isLoop = true;
        Dictionary<int, StatItem> data = new Dictionary<int, StatItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                StatItem item = null;
                item = Get_StatItem(reader);
                if (item != null)
                {
                    // Keyed by lasting_stat_id cast to int. A repeated id makes Add throw instead
                    // of overwriting the earlier entry.
                    data.Add((int)item.lasting_stat_id, item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }

    //보유한 스탯 - 리스트
    public List<MemberStatItem> Get_MemberStatItemList(LitJson.JsonReader reader)
    {
        // Owned stat items are gathered token by token. use_yn is kept as the raw string, with no
        // conversion to bool.
        MemberStatItem element = null;
        List<MemberStatItem> data = new List<MemberStatItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    element = null;
                    element = new MemberStatItem();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    data.Add(element);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    element.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_lasting_stat_id"))
                {
                    element.member_lasting_stat_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("lasting_stat_id"))
                {
                    element.lasting_stat_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    element.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    element.pp_pay_id = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("reward_id"))
                {
                    element.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    element.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    element.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("use_yn"))
                {
                    element.use_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // Get_StatItem consumes the whole nested "item" object, including its brace,
                    // before this loop reads on.
                    element.item = Get_StatItem(reader);
                }
                else
                {
                    reader.Read();
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }

    //캐릭터 아이템
    public CharacterItem Get_CharacterItem(LitJson.JsonReader reader)
    {
        // Holds init_max_ and init_ values for the six attributes plus init_max_stamina, all plain
        // long copies. The nested "local" object is handled inline as in the other catalogue
        // items.
        CharacterItem data = new CharacterItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("charged_character_id"))
                {
                    data.charged_character_id = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("explain"))
                {
                    data.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    data.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("init_name"))
                {
                    data.init_name = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    data.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("init_max_stamina"))
                {
                    data.init_max_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_str"))
                {
                    data.init_max_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_bal"))
                {
                    data.init_max_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_agi"))
                {
                    data.init_max_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_acc"))
                {
                    data.init_max_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_flx"))
                {
                    data.init_max_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_mnd"))
                {
                    data.init_max_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_str"))
                {
                    data.init_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_bal"))
                {
                    data.init_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_agi"))
                {
                    data.init_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_acc"))
                {
                    data.init_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_flx"))
                {
                    data.init_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_mnd"))
                {
                    data.init_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("sex"))
                {
                    data.sex = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    data.recommend_yn = Util_Network.Get_String(reader);

                }
                else if (reader.Value.Equals("list_order"))
                {
                    data.list_order = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("local"))
                {
                    // Inline "local" handling keyed by charged_character_id. A null or scalar
                    // value is consumed by this Read, and data.local is untouched.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다. reader가 Object("local")의 '}‘에 와있다
                    break;
                }
                            else if (reader.Value.Equals("charged_character_id"))
                            {
                                data.local.charged_character_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                data.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                data.local.name = Util_Network.Get_String(reader);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //캐릭터 아이템 - 리스트
    public Dictionary<int, CharacterItem> Get_CharacterItemList(LitJson.JsonReader reader)
    {
        // Dictionary of character items. A non-array value returns null.
        bool isLoop = true;
        Dictionary<int, CharacterItem> data = new Dictionary<int, CharacterItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                CharacterItem item = null;
                item = Get_CharacterItem(reader);
                if (item != null)
                {
                    // Keyed by charged_character_id cast to int. Add throws when two items share
                    // that key.
                    data.Add((int)item.charged_character_id, item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }
    //보유한 캐릭터 아이템 - 리스트
    public List<MemberCharacterItem> Get_MemberCharacterItemList(LitJson.JsonReader reader)
    {
        // Owned character items, built token by token. member_charged_character_id and
        // charged_character_id are stored as two separate longs.
        MemberCharacterItem element = null;
        List<MemberCharacterItem> data = new List<MemberCharacterItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    element = null;
                    element = new MemberCharacterItem();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    data.Add(element);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    element.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("charged_character_id"))
                {
                    element.charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_charged_character_id"))
                {
                    element.member_charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    element.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    element.pp_pay_id = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("reward_id"))
                {
                    element.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    element.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    element.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // The nested catalogue entry is parsed by Get_CharacterItem. It returns null
                    // for a non-object value, which leaves element.item null.
                    element.item = Get_CharacterItem(reader);
                }
                else
                {
                    reader.Read();
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }
    //골드소모 아이템
    public GoldChargeItem Get_GoldChargeItem(LitJson.JsonReader reader)
    {
        // A flat object with four recognised properties: gold_charge_id, gold, display_yn and
        // resources. Every other name falls to the final skipping branch.
        GoldChargeItem data = new GoldChargeItem();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("gold_charge_id"))
                {
                    data.gold_charge_id = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("gold"))
                {
                    data.gold = Util_Network.Get_long(reader);

                }
                else if (reader.Value.Equals("display_yn"))
                {
                    data.display_yn = Util_Network.Get_String(reader);

                }
                else if (reader.Value.Equals("resources"))
                {
                    data.resources = Util_Network.Get_String(reader);

                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }

	//리워드 아이템
	public ReWard Get_RewardItem (LitJson.JsonReader reader)
	{
		// Unlike Get_Copon, the reward's "local" object is parsed inline rather than through a
		// helper, writing reward_id, lang and name into data.local.
		ReWard data = new ReWard ();
		reader.Read ();
		if (reader.Token == JsonToken.ObjectStart) {
			while (reader.Read()) {
				if (reader.Token == JsonToken.ObjectEnd) {
					//JSONStringer{}은 이 라인에서 벗어난다.
					break;
				}
				else if (reader.Value.Equals ("reward_id")) {
					data.reward_id = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("local_cd")) {
					data.local_cd = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("reward_type")) {
					data.reward_type = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("total_cnt")) {
					data.total_cnt = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("used_cnt")) {
					data.used_cnt = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("user_type")) {
					data.user_type = Util_Network.Get_String (reader);
				
				}
				else if (reader.Value.Equals("member_id")) {
					data.member_id = Util_Network.Get_long (reader);
				
				}
				else if (reader.Value.Equals ("type")) {
					data.type = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("status")) {
					data.status = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("give_dt")) {
					data.give_dt = Util_Network.Get_DataTime(reader);
				}
				else if (reader.Value.Equals ("gold")) {
					data.gold = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("item_id")) {
					data.item_id = Util_Network.Get_long (reader);
				}else if (reader.Value.Equals ("local")) {
					// A non-object "local" value is consumed by this Read, and data.local keeps
					// its current contents.
					reader.Read ();
					if (reader.Token == JsonToken.ObjectStart) {
						while (reader.Read()) {
							// Stopping on the local object's closing brace lets the reward loop's
							// next Read fetch the next reward property.
							if (reader.Token == JsonToken.ObjectEnd) {
								break;
							}
							else if (reader.Value.Equals ("reward_id")) {
								data.local.reward_id = Util_Network.Get_long (reader);
							}
							else if (reader.Value.Equals ("lang")) {
								data.local.lang = Util_Network.Get_String (reader);
							}
							else if (reader.Value.Equals ("name")) {
								data.local.name = Util_Network.Get_String (reader);
							}
							else {
								reader.Read ();
							}
						}
					}
				}
				else {
					reader.Read ();
				}
			}
			
			return data;
		}
		return null;
	}
	//리워드 아이템 - 리스트
	public List<ReWard> Get_RewardItemList (LitJson.JsonReader reader)
	{
		// Builds the list returned by parseRewardListFromJsonString. It keeps server order and
		// allows repeated reward_id values, unlike the dictionary-based catalogue lists.
		bool isLoop = true;
		ReWard item;
		List<ReWard> data = new List<ReWard>();
		reader.Read ();
		if (reader.Token == JsonToken.ArrayStart) {
			while (isLoop) {
				if (reader.Token == JsonToken.ArrayEnd) {
					//LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
					break;
				}
				
				item = null;
				// Get_RewardItem reads the next token itself. The closing bracket, or any
				// non-object element, returns null and ends the loop.
				item = Get_RewardItem (reader);
				if (item != null) 
				{
					data.Add(item);
				}
				else 
				{
					break;
				}
			}
		}
		else {
			return null;
		}
		
		return data;
	}
    //쿠폰
    public CouPon Get_Copon(LitJson.JsonReader reader)
    {
        // Parses one coupon. Its "local" object is handed to Get_CouponLocal.
        CouPon data = new CouPon();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                {
                    //JSONStringer{}은 이 라인에서 벗어난다.
                    break;
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    data.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("partner_id"))
                {
                    data.partner_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cnt"))
                {
                    data.cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("start_dt"))
                {
                    data.start_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("end_dt"))
                {
                    data.end_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("type"))
                {
                    data.type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("gold"))
                {
                    data.gold = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item_id"))
                {
                    data.item_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    // Get_CouponLocal makes its own Read from the "local" name. A null or
                    // non-object value makes it return null, so data.local becomes null, whereas
                    // the inline local handling of other item types leaves the existing object in
                    // place.
                    data.local = Get_CouponLocal(reader);
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }
    //쿠폰 로컬
    public CouponLocal Get_CouponLocal(LitJson.JsonReader reader)
    {
        // Stops on the local object's closing brace, which Get_Copon's loop then reads past with
        // its next Read.
        CouponLocal data = new CouponLocal();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("coupon_id"))
                {
                    data.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("lang"))
                {
                    data.lang = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("name"))
                {
                    data.name = Util_Network.Get_String(reader);
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }

    //리스트에 사용되는 쿠폰
    public List<CouPon> Get_CoponList(LitJson.JsonReader reader)
    {
        // List of coupons in server order. Entries with the same coupon_id are all kept.
        bool isLoop = true;
        CouPon item;
        List<CouPon> data = new List<CouPon>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (isLoop)
            {
                if (reader.Token == JsonToken.ArrayEnd)
        {
            //LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
            break;
        }
                item = null;
                // Get_Copon reads each element's opening token. A closing bracket there returns
                // null and ends the list.
                item = Get_Copon(reader);

                if (item != null)
                {
                    data.Add(item);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            return null;
        }

        return data;
    }
    //멤버 베스트 기록
    public MemberBestRecord  Get_MemberBestRecor(LitJson.JsonReader reader)
    {
        // Recognises four properties: member_id, record_type, game_id and record. record_type and
        // game_id are strings, while member_id and record are longs.
        MemberBestRecord data = new MemberBestRecord();
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
        {
            //JSONStringer{}은 이 라인에서 벗어난다.
            break;
        }
                else if (reader.Value.Equals("member_id"))
                {
                    data.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("record_type"))
                {
                    data.record_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    data.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("record"))
                {
                    data.record = Util_Network.Get_long(reader);
                }
                else
                {
                    reader.Read();
                }
            }

            return data;
        }
        return null;
    }

    //멤버 베스트 기록 리스트
    public List<MemberBestRecord>  Get_MemberBestRecorList (LitJson.JsonReader reader) {
		// List of best records. A non-array value returns null, and an empty array gives an empty
		// list.
		bool isLoop = true;
		MemberBestRecord item;
        List<MemberBestRecord> data = new List<MemberBestRecord>();
		reader.Read ();
		if (reader.Token == JsonToken.ArrayStart) {
			while (isLoop) {
				if (reader.Token == JsonToken.ArrayEnd) {
					//LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
					break;
				}
				item = null;
				// Each call starts with the Read past the previous element's brace. A null result
				// means the array's end, or a non-object element, was reached.
				item = Get_MemberBestRecor (reader);
				
				if (item != null) 
				{
					data.Add(item);
				}
				else 
				{
					break;
				}
			}
		}
		else {
			return null;
		}
		
		return data;
	}
	//리더보드weekly용
	//Weekly엘리먼트
	public WeeklyLbNew Get_WeeklyLbNew (LitJson.JsonReader reader){
		// rank is read through Get_long here, while Get_CharacterLb reads its rank with Get_int.
		// weekly_lb_id is taken as a string.
		WeeklyLbNew data = new WeeklyLbNew();
		
		reader.Read ();
		if (reader.Token == JsonToken.ObjectStart) {
			while (reader.Read()) {
				if (reader.Token == JsonToken.ObjectEnd) {
					//JSONStringer{}은 이 라인에서 벗어난다.
					break;
				}
				else if (reader.Value.Equals ("character_id")) {
					data.character_id = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("character_name")) {
					data.character_name = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals("member_id")) {
					data.member_id = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("rank")) {
					data.rank = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("local_cd")) {
					data.local_cd = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("total_cnt")) {
					data.total_cnt = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("first_cnt")) {
					data.first_cnt = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("second_cnt")) {
					data.second_cnt = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals("third_cnt")) {
					data.third_cnt = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("weekly_lb_id")) {
					data.weekly_lb_id = Util_Network.Get_String (reader);
				}else {
					reader.Read ();
				}
			}
			
			return data;
		}
		return null;
	}
	//Weekly 리스트
	public List<WeeklyLbNew> Get_WeeklyLbNewList (LitJson.JsonReader reader) {
		// Serves both parseWeeklyLbNewFromJsonString and the "ranks" property of the weekly
		// result. A non-array value returns null in both cases.
		bool isLoop = true;
        WeeklyLbNew item;
        List<WeeklyLbNew> data = new List<WeeklyLbNew>();
		reader.Read ();
		if (reader.Token == JsonToken.ArrayStart) {
			while (isLoop) {
				if (reader.Token == JsonToken.ArrayEnd) {
					//LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
					break;
				}
				item = null;
				// Get_WeeklyLbNew stops on each entry's closing brace, so the next call's Read
				// moves on to the following entry or the closing bracket.
				item = Get_WeeklyLbNew (reader);
				
				if (item != null) 
				{
					data.Add(item);
				}
				else 
				{
					break;
				}
			}
		}
		else {
			return null;
		}
		
		return data;
	}
	//리더보드 캐릭터용
	//Character엘리먼트
	public CharacterLb Get_CharacterLb (LitJson.JsonReader reader){
		// Reads one character leaderboard entry. Its fields overlap those of BestRecord, adding
		// character_name and rank.
		CharacterLb data = new CharacterLb();
		
		reader.Read ();
		//원래 난이도는 character_str라는 명칭이였음.
		if (reader.Token == JsonToken.ObjectStart) {
			while (reader.Read()) {
				if (reader.Token == JsonToken.ObjectEnd) {
					//JSONStringer{}은 이 라인에서 벗어난다.
					break;
				}
				else if (reader.Value.Equals ("character_id")) {
					data.character_id = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("game_id")) {
					data.game_id = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("pp_id")) {
					data.pp_id = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("record")) {
					data.record = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("character_str")) {
					data.character_str= Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("character_name")) {
					data.character_name = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("key")) {
					data.key = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals ("data")) {
					data.data = Util_Network.Get_String (reader);
				}
				else if (reader.Value.Equals("member_id")) {
					data.member_id = Util_Network.Get_long (reader);
				}
				else if (reader.Value.Equals ("rank")) {
					// rank is the only field read through Get_int here. Every other number in this
					// entry goes through Get_long.
					data.rank = Util_Network.Get_int (reader);
				}else {
					reader.Read ();
				}
			}
			
			return data;
		}
		return null;
	}
	//캐릭터 - 리스트
	public List<CharacterLb> Get_CharacterLbList (LitJson.JsonReader reader) {
		// Used for the "ranks" property of parseCharacterLbResultFromJsonString. Returns null
		// instead of an empty list when "ranks" is not an array.
		bool isLoop = true;
        CharacterLb item;
        List<CharacterLb> data = new List<CharacterLb>();
		reader.Read ();
		if (reader.Token == JsonToken.ArrayStart) {
			while (isLoop) {
				if (reader.Token == JsonToken.ArrayEnd) {
					//LitJson 특성상 ']'를 ObjectStart으로 받아서 ArrayEnd인지 알 방법이 없다.
					break;
				}
				
				item = null;
				// Get_CharacterLb reads each element's opening token itself, so the closing
				// bracket returns null and stops the loop.
				item = Get_CharacterLb (reader);
				if (item != null) 
				{
					data.Add(item);
				}
				else 
				{
					break;
				}
			}
		}
		else {
			return null;
		}

		return data;
	}
}
