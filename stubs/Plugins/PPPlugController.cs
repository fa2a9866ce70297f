// Stand-in for the platform plug-in's payment side: the transaction ids it hands out for a store
// purchase, each one new.
public static class PPPlugController
{
    public static string getGeneratedTransactionID() { return System.Guid.NewGuid().ToString("N"); }
}
