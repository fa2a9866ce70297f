/*
 * Checks Network_Mgmt against the test server. A request with a rejected token fails, and a resend
 * after that failure counts one retry. Check_AutoLogin with no token starts a login and returns
 * false until it succeeds. After that, a new request resets the retry count and reads the gift the
 * server holds.
 */
using Xunit;

public class NetworkMgmtTests : StartTest
{
    [Fact]
    public void AutoLoginOpensTheSessionAndRetryCountCountsResendsAfterAFailure()
    {
        StartServer();
        Network_Mgmt net = Util_Network.Get_Network_Mgmt();
        Data_NetWork.instance.auth_token = "stale";
        net.Request_GiftLists_Get();
        Assert.Equal(0, net.retrycount);
        Assert.True(RunUntil(() => net.net_process == NET_PROCESS.FAIL));
        net.Request_GiftLists_Get();
        Assert.Equal(1, net.retrycount);
        Assert.True(RunUntil(() => net.net_process == NET_PROCESS.FAIL));

        Data_NetWork.instance.auth_token = "";
        Data_NetWork.instance.pp_id = 5;
        Assert.False(net.Check_AutoLogin());
        Assert.Equal(NET_STATE.LOGIN, net.netstate);
        Assert.True(RunUntil(() => net.netstate == NET_STATE.AUTO_SUCCESS));
        Assert.True(net.Check_AutoLogin());
        Server.AddGift("Gift", 7);
        net.Request_GiftLists_Get();
        Assert.Equal(0, net.retrycount);
        Assert.True(RunUntil(() => net.net_process == NET_PROCESS.SUCCESS));
        Assert.Equal(7L, Data_NetWork.instance.giftList[0].gold);
    }
}
