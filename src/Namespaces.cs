// The namespaces that src imports (cm_rankers.cs, cm_playerlist_result.cs: Evbefen;
// menu_ranking.cs: Data_NetWork_Struct) and that no type of the build has to live in.
namespace Evbefen { }
namespace Data_NetWork_Struct { }
