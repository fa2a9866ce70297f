// A namespace that src imports (menu_ranking.cs: Data_NetWork_Struct) and that no type of the
// build has to live in.
namespace Data_NetWork_Struct { }
