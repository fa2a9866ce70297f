/*
 * Feeds reply JSON to NWParser and checks the objects it builds: the login session, the weekly
 * ranking's own rank and board, the gift list, a consumable item and a character. A reply is read
 * only when its first key is value. An error code such as INVALID_AUTH_TOKEN makes the parser
 * return null, while an unlisted code counts as success. Either way, the result message is kept in
 * Data_NetWork.errorMsg.
 */
using System.Collections.Generic;
using LitJson;
using Xunit;

public class NetworkReplyTests : EngineTest
{
    readonly NWParser parser = new NWParser();

    [Fact]
    public void LoginReplyFillsTheSession()
    {
        // The extra key, which nothing reads, does not stop the parse.
        string reply = "{\"value\":{\"member_id\":77,\"pp_id\":9001,\"token\":\"tk\",\"check_yn\":\"N\","
            + "\"pack\":{\"package_id\":3,\"version\":\"1.3\",\"force_update_yn\":\"N\"},\"extra\":5},\"result_msg\":\"API_OK\"}";
        logData data = parser.parseLoginFromJsonString(reply);
        Assert.Equal(77L, data.member_id);
        Assert.Equal(9001L, data.pp_id);
        Assert.Equal("tk", data.token);
        Assert.Equal("1.3", data.pack.version);
        Assert.Equal("API_OK", Data_NetWork.instance.errorMsg);
    }

    [Fact]
    public void WeeklyRankingReplyHoldsOwnRankAndBoard()
    {
        string reply = "{\"value\":{\"rank\":{\"local_cd\":\"KR\",\"rank\":2,\"total_cnt\":5},"
            + "\"ranks\":[{\"local_cd\":\"US\",\"rank\":1,\"first_cnt\":3,\"weekly_lb_id\":\"2026-50\"},"
            + "{\"local_cd\":\"KR\",\"rank\":2,\"second_cnt\":1}]},\"result_msg\":\"API_OK\"}";
        WeeklyLbResultNew data = parser.parseWeeklyLbResultNewFromJsonString(reply);
        Assert.Equal("KR", data.rank.local_cd);
        Assert.Equal(2, data.ranks.Count);
        Assert.Equal(3L, data.ranks[0].first_cnt);
        Assert.Equal("2026-50", data.ranks[0].weekly_lb_id);
        Assert.Equal(1L, data.ranks[1].second_cnt);
    }

    [Fact]
    public void ErrorReplyGivesNullAndKeepsTheCode()
    {
        Assert.Null(parser.parseLoginFromJsonString("{\"value\":{\"member_id\":1},\"result_msg\":\"INVALID_AUTH_TOKEN\"}"));
        Assert.Equal("INVALID_AUTH_TOKEN", Data_NetWork.instance.errorMsg);
        // An unknown code counts as success.
        Assert.True(NWParser.Check_ResultSuccess("{\"value\":1,\"result_msg\":\"SOMETHING_NEW\"}", "result_msg"));
    }

    [Fact]
    public void ReplyWhoseFirstKeyIsNotValueIsRejected()
    {
        // Both keys are present, yet value comes second, so the reply yields null.
        Assert.Null(parser.parseRewardListFromJsonString("{\"result_msg\":\"API_OK\",\"value\":[]}"));
    }

    [Fact]
    public void GiftListAndEmptyList()
    {
        List<ReWard> gifts = parser.parseRewardListFromJsonString(
            "{\"value\":[{\"reward_id\":4,\"gold\":30,\"give_dt\":\"2026-12-01 10:00:00\",\"local\":{\"name\":\"Welcome\"}}],\"result_msg\":\"API_OK\"}");
        Assert.Single(gifts);
        Assert.Equal(30L, gifts[0].gold);
        Assert.Equal("Welcome", gifts[0].local.name);
        // give_dt is parsed from its date-time text.
        Assert.Equal(2026, gifts[0].give_dt.Year);
        // An empty value array gives an empty list rather than null.
        Assert.Empty(parser.parseRewardListFromJsonString("{\"value\":[],\"result_msg\":\"API_OK\"}"));
    }

    [Fact]
    public void ConsumeItemKeepsItsTargetCountAndLocalName()
    {
        // Get_ConsumeItem reads from a reader placed on the item object itself, not on a whole
        // reply.
        var reader = new JsonReader("{\"consume_id\":12,\"target_type\":\"CHARACTER\",\"stat_type\":\"STR\",\"add_stat\":5,"
            + "\"consume_cnt\":3,\"local\":{\"consume_id\":12,\"lang\":\"en\",\"name\":\"Power drink\"}}");
        ConsumeItem item = parser.Get_ConsumeItem(reader);
        Assert.Equal("CHARACTER", item.target_type);
        Assert.Equal("STR", item.stat_type);
        Assert.Equal(5L, item.add_stat);
        Assert.Equal(3, item.consume_cnt);
        Assert.Equal("Power drink", item.local.name);
    }

    [Fact]
    public void CharacterKeepsMemberIdBesideChargedCharacterId()
    {
        // member_id and member_charged_character_id land in two separate fields.
        var reader = new JsonReader("{\"member_id\":77,\"member_charged_character_id\":501,\"name\":\"Kim\"}");
        ChaData data = parser.Get_Character(reader);
        Assert.Equal(77L, data.member_id);
        Assert.Equal(501L, data.member_charged_character_id);
    }
}
