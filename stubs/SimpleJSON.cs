// Stand-in for the SimpleJSON library: EndGameScrollView names its namespace and uses nothing in it.
namespace SimpleJSON { }
