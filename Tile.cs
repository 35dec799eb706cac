/*
 * Holds a square cell of the level grid, 40 pixels per side. Grid coordinates are multiplied by
 * SIZE to get pixel positions. Enemies read the public collideType field, not the inherited Pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperScooter
{
    //Class for any collideable object in the game
    public class Tile : Collideable
    {
        public const int SIZE = 40;

        public CollideType collideType;
        public int Size { get { return SIZE; } }
        /// <summary>
        /// The static Width and Height hide the inherited ones only when reached through the Tile
        /// type.
        /// </summary>
        public static new int Width { get { return SIZE; } }
        public static new int Height { get { return SIZE; } }

        //Sets contents of tile object, scaled up by the tile size constant
        public Tile(Texture2D texture, CollideType collideType, int tilePositionX, int tilePositionY)
        {
            // This runs before avatar is set, so the box is always a SIZE square whatever the
            // texture.
            SetPosition(new Vector2(tilePositionX * SIZE, tilePositionY * SIZE));
            avatar = texture;
            this.collideType = collideType;
        }

        public Tile(Texture2D texture, CollideType collideType, int tilePositionX, int tilePositionY, Rectangle forcedShell)
        {
            avatar = texture;
            // The forced box is offset inside the cell. For example, (0,20,40,20) at cell (3,2)
            // becomes (120,100,40,20).
            shell = new Rectangle(forcedShell.Left + tilePositionX * SIZE, forcedShell.Top + tilePositionY * SIZE, forcedShell.Width, forcedShell.Height);
            this.collideType = collideType;
        }
    }
}
