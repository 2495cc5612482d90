// Stand-in for the SimpleJSON library: src/ only imports its namespace and calls nothing in it.
namespace SimpleJSON { }
