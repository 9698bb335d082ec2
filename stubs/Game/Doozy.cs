// Stand-in for the Doozy UI package: two files import its namespace and use nothing from it.
namespace Doozy.Engine.UI { }
