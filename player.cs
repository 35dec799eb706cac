/*
 * Moves the player's collision box through a grid of tiles indexed by column, then row. Move_Right
 * and Move_Left shift it sideways and clamp it against impassable tiles. Update applies gravity,
 * lands it on tiles or stops its head under them, and kills it at boundary tiles or below the last
 * row. Within a frame the move calls must come before Update, because they set the moved flag that
 * Update reads and then clears. Every position change goes through MoveTo, which keeps position
 * and the inherited shell rectangle in step, since all tile tests read shell.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperScooter
{
    //Scooter, the squirrel that the player controls: it walks, jumps, lands on tiles,
    //stomps enemies, dies and reaches the acorn
    public class player : Collideable
    {
        const int FRAME_SIZE = 40;
        const int HORIZONTAL_FRAME_GAP = 10;
        const int FRAME_COUNT = 5;
        const int STANDING_FRAME = 0;
        const int DEAD_FRAME = 1;
        /// <summary>
        /// Added to fallSpeed on each Update while it is off the ground; fallSpeed is the number of
        /// pixels moved down per frame and is negative while rising. A jump that starts at -12
        /// rises 11.5 + 11 + … + 0.5 = 138 pixels over 23 frames before it falls.
        /// </summary>
        const float GRAVITY = 0.5f;
        const float MAX_FALL_SPEED = 12f;
        const float JUMP_SPEED = 12f;
        const float BOUNCE_SPEED = 8f;

        Vector2 position;
        float fallSpeed = 0f;
        bool isDead = false;
        /// <summary>
        /// Set by Walk when x changes and cleared by each Update, so it records only movement made
        /// since the last Update.
        /// </summary>
        bool moved = false;

        Sprite playerSprite;
        /// <summary>
        /// Holds the same list object the caller passed, indexed [column][row], so changes made to
        /// its tiles are seen here; tiles[0].Count is taken as the number of rows.
        /// </summary>
        List<List<Tile>> tiles;

        public player(Game game, Vector2 position, string playerFileName, ref List<List<Tile>> tiles)
        {
            this.tiles = tiles;
            Texture2D spriteTexture = game.Content.Load<Texture2D>("Textures/" + playerFileName);
            playerSprite = new Sprite(game, spriteTexture, Sprite.Direction.RIGHT, Sprite.Direction.RIGHT, FRAME_SIZE, FRAME_SIZE, HORIZONTAL_FRAME_GAP, FRAME_COUNT, DEAD_FRAME, STANDING_FRAME);
            MoveTo(position.X, position.Y);
        }

        public bool Dead
        {
            get { return isDead; }
        }

        public Vector2 Level_position
        {
            get { return position; }
        }

        public void Move_Right(int shift)
        {
            playerSprite.CurrentDirection = Sprite.Direction.RIGHT;
            float x = position.X + shift;
            //an impassable tile ahead stops it at its left side
            foreach (Tile tile in Touching(new Rectangle(shell.X + shift, shell.Y, shell.Width, shell.Height)))
                if (tile.collideType == CollideType.Impassable && tile.BoundingRectangle.Left >= shell.Right)
                    x = Math.Min(x, tile.BoundingRectangle.Left - shell.Width);
            Walk(x);
        }

        public void Move_Left(int shift, int cameraX)
        {
            playerSprite.CurrentDirection = Sprite.Direction.LEFT;
            // cameraX, the left edge of the view, is a floor on x, so it cannot walk off the
            // screen's left side; with cameraX 45, a step of 6 from 46 stops at 45, not 40.
            float x = Math.Max(position.X - shift, cameraX);
            foreach (Tile tile in Touching(new Rectangle(shell.X - shift, shell.Y, shell.Width, shell.Height)))
                if (tile.collideType == CollideType.Impassable && tile.BoundingRectangle.Right <= shell.Left)
                    x = Math.Max(x, tile.BoundingRectangle.Right);
            Walk(x);
        }

        //Starts a jump when it stands on a tile; returns whether it jumped
        public bool Jump()
        {
            if (!OnGround())
                return false;
            // Update keeps this negative speed, because it zeroes the speed on the ground only
            // when the speed is not negative.
            fallSpeed = -JUMP_SPEED;
            return true;
        }

        public void Update(Point cameraPosition)
        {
            if (isDead)
                return;
            // Without a move call earlier in this frame, the sprite shows its standing frame.
            if (!moved)
                playerSprite.StandSprite();
            moved = false;

            // Standing still keeps the speed at zero. A rising jump is left alone even while the
            // probe below still finds ground, so it can leave the floor.
            if (fallSpeed >= 0 && OnGround())
                fallSpeed = 0;
            else
                fallSpeed = Math.Min(fallSpeed + GRAVITY, MAX_FALL_SPEED);

            float y = position.Y + fallSpeed;
            bool stopped = false;
            // Only tiles that overlap the shell at its new height are checked; when several do,
            // Min and Max keep the nearest stop.
            foreach (Tile tile in Touching(new Rectangle(shell.X, (int)y, shell.Width, shell.Height)))
            {
                Rectangle r = tile.BoundingRectangle;
                //it lands on impassable tiles and on the top of platforms
                if (fallSpeed > 0 && Holds(tile) && r.Top >= shell.Bottom)
                {
                    // Requiring the tile's top at or below the current bottom skips tiles it
                    // already overlaps. Example with a 40-high shell falling at 12, its bottom at
                    // 75, onto a top at 80: y becomes 80 - 40 = 40, so the bottom meets the top
                    // exactly, as OnGround needs.
                    y = Math.Min(y, r.Top - shell.Height);
                    stopped = true;
                }
                //its head stops at impassable tiles; it jumps up through platforms
                else if (fallSpeed < 0 && tile.collideType == CollideType.Impassable && r.Bottom <= shell.Top)
                {
                    y = Math.Max(y, r.Bottom);
                    stopped = true;
                }
            }
            // Any stop ends the vertical motion, so after a head bump the fall starts from rest.
            if (stopped)
                fallSpeed = 0;
            MoveTo(position.X, y);

            //the bottom of a pit, or falling past the level's last row, kills it
            foreach (Tile tile in Touching(shell))
                if (tile.collideType == CollideType.Boundary)
                    Die();
            // tiles[0].Count * Tile.SIZE is the level's height in pixels; a top edge at or below
            // it lies outside every row.
            if (shell.Top >= tiles[0].Count * Tile.SIZE)
                Die();
        }

        //Coming down onto the enemy's top bounces it up and returns true; any other contact kills it
        public bool Enemy_Collision(Rectangle enemyRectangle)
        {
            if (isDead || !shell.Intersects(enemyRectangle))
                return false;
            // A stomp needs a falling player whose bottom is at or above the enemy's vertical
            // centre. Against an enemy spanning 120 to 160, a bottom at 135 stomps and a bottom at
            // 145 dies.
            if (fallSpeed > 0 && shell.Bottom <= enemyRectangle.Center.Y)
            {
                // Its bottom is set to the enemy's top, where Intersects no longer reports an
                // overlap, and the -8 speed carries it upward.
                MoveTo(position.X, enemyRectangle.Top - shell.Height);
                fallSpeed = -BOUNCE_SPEED;
                return true;
            }
            // Once isDead is set, Update returns at once and this method returns false.
            Die();
            return false;
        }

        public bool Finish(Point finishLine)
        {
            // finishLine is a point in level pixels; the finish counts once the shell covers that
            // point.
            return shell.Contains(finishLine);
        }

        public void Draw(SpriteBatch spriteBatch, Point cameraPosition)
        {
            // Subtracting the camera position turns level coordinates into screen coordinates.
            playerSprite.Draw(spriteBatch, (int)position.X - cameraPosition.X, (int)position.Y - cameraPosition.Y);
        }

        private void MoveTo(float x, float y)
        {
            position = new Vector2(x, y);
            SetPosition(position);
        }

        private void Walk(float x)
        {
            // Only a real change counts as movement and advances the animation, so pushing against
            // a wall leaves it standing.
            if (x != position.X)
            {
                moved = true;
                playerSprite.ChangeState();
            }
            MoveTo(x, position.Y);
        }

        private void Die()
        {
            isDead = true;
            playerSprite.KillSprite();
        }

        //Whether the tile holds it up when it comes down on it
        private bool Holds(Tile tile)
        {
            return tile.collideType == CollideType.Impassable || tile.collideType == CollideType.Platform;
        }

        private bool OnGround()
        {
            // The probe sits one pixel lower, and only a holding tile whose top equals the bottom
            // exactly counts. Landing snaps y to r.Top - shell.Height for this reason.
            foreach (Tile tile in Touching(new Rectangle(shell.X, shell.Y + 1, shell.Width, shell.Height)))
                if (Holds(tile) && tile.BoundingRectangle.Top == shell.Bottom)
                    return true;
            return false;
        }

        //The level's tiles that the area overlaps; there are none outside the tile lists
        private List<Tile> Touching(Rectangle area)
        {
            List<Tile> touching = new List<Tile>();
            // The scan runs from one column and row before the area's first cell to its last cell.
            // The bounds check drops indices outside the lists, so nothing is indexed out of
            // range.
            for (int x = area.Left / Tile.SIZE - 1; x <= area.Right / Tile.SIZE; x++)
                for (int y = area.Top / Tile.SIZE - 1; y <= area.Bottom / Tile.SIZE; y++)
                    if (x >= 0 && x < tiles.Count && y >= 0 && y < tiles[x].Count && area.Intersects(tiles[x][y].BoundingRectangle))
                        touching.Add(tiles[x][y]);
            return touching;
        }
    }
}
