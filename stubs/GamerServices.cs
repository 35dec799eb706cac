// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have.
// The game's files import the namespace and use nothing in it, so it is declared empty here.
namespace Microsoft.Xna.Framework.GamerServices
{
}
