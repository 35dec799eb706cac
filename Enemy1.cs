using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperScooter
{
    public class Enemy1 : Collideable
    {
        public const int Y_DISPLACEMENT_FOR_TILE_GRAPHICS = 5;
        public const int HORIZONTAL_FRAME_GAP = 10;
        public const float SPRITE_DEFAULT_ALPHA = 1f;
        public const float SPRITE_ALPHA_CHANGE = 0.05f;
        const int MAX = 5;

        int WalkCount;
        int Health;
        Vector2 position = Vector2.Zero;
        Vector2 speed = new Vector2(-2f, 0f);

        bool isDead = false;
        bool Direction = true;

        Game game;

        Sprite enemySprite;
        Texture2D spriteTexture;
        Texture2D dummyTexture;
        List<List<Tile>> tiles;
        public Enemy1(Game game, Vector2 position, ref List<List<Tile>> tiles)
        {
            this.game = game;
            this.tiles = tiles;
            WalkCount = 0;
            Health = 1;
            LoadContent();
            Position(position);
        }
        public void LoadContent()
        {
            spriteTexture = game.Content.Load<Texture2D>("Textures/snake");          
            dummyTexture = game.Content.Load<Texture2D>("Textures/snake_still");
            
            enemySprite = new Sprite(game, spriteTexture, Sprite.Direction.LEFT, Sprite.Direction.LEFT, 40, 40, HORIZONTAL_FRAME_GAP, 4, 3, -1);
            
            // Width and Height come from this still texture, not from the animated sprite frames.
            avatar = dummyTexture;
        }

        public Vector2 Position()
        {
            return position;
        }

        public Vector2 Speed()
        {
            return speed;
        }

        public int Height()
        {
            return avatar.Height;
        }

        public int Width()
        {
            return avatar.Width;
        }

        public void Position(Vector2 p)
        {
            position = p;
            // This keeps both the field and the collision position in step.
            SetPosition(p);
        }

        public void Speed(Vector2 s)
        {
            speed = s;
        }

        public void ChangeTexture(Texture2D tex)
        {
        }

        //Method called when the enemy is hit, the health is taken off, if the enemy has run out of health then
        //the kill method is called and the sprite fades out.
        public void TakeHit()
        {
            Health--;
            if (Health <= 0)
                Kill();
        }

        bool killing = false;
        private void Kill()
        {
            killing = true;
            enemySprite.KillSprite();
            speed.X = 0f;
            speed.Y = 0f;
            // A zero-sized shell intersects no tile, so Update never turns the enemy while it
            // fades out.
            shell = new Rectangle(0, 0, 0, 0); 
        }

        //Sets the enemy to dead
        public void Die()
        {
            isDead = true;
        }

        //Resurrects an enemy
        public void Revive()
        {
            enemySprite.StandSprite();
            //Depending on the enemy's direction it will start walking left or right
            if (Direction)
                speed.X = -2;
            else
                speed.X = 2;
            isDead = false;
            Health = 1;
        }

        //Returns whether the enemy is alive or not
        public bool Dead()
        {
            return isDead;
        }

        //Turns the enemy around
        public void Turn()
        {
            enemySprite.ChangeDirection();
            // Negating the speed keeps its magnitude and only reverses its direction.
            speed.X = speed.X * -1;
            WalkCount = 0;
        }
        /// <summary>
        /// These placeholders keep right and left non-null before the first Update.
        /// </summary>
        Tile right = new Tile(null, CollideType.Passable, 0, 0),
             left = new Tile(null, CollideType.Passable, 0, 0);
        //Method for controlling the enemy: it walks at a constant speed and turns around
        //when it runs into a tile that is not passable.
        public void Update(GameTime gameTime, GraphicsDeviceManager g)
        {
            /*
             The update method is called to handle collisions that the enemy comes across
             */

            //cycles through the state of the sprites
            if (killing)
            {
                // Alpha drops by 0.05 per update from 1, so the fade lasts about 20 updates before
                // Die is called.
                if (enemySprite.AlphaValue > 0)
                    enemySprite.AlphaValue -= SPRITE_ALPHA_CHANGE;
                else
                    Die();
            }
                else
                    if (!isDead)
                        enemySprite.ChangeState();

            //Enemy movements are handeled like scooter
            int x = (int)position.X / Tile.SIZE;
            int y = (int)position.Y / Tile.SIZE;

            // Tiles are indexed by column, then row. The enemy must stay away from the first and
            // last columns for these lookups to stay in range.
            right = tiles[x + 1][y];
            left = tiles[x - 1][y];

            // Position only changes while alive and not fading, but tile checks still run.
            if (!killing && !isDead)
                Position(position + speed);

            // Right is checked before left, so at most one Turn happens per update.
            if (shell.Intersects(right.BoundingRectangle) && right.collideType != CollideType.Passable) Turn();
            else if (shell.Intersects(left.BoundingRectangle) && left.collideType != CollideType.Passable) Turn();
        }

        /*Draw method for all the sprites.*/
        public void Draw(SpriteBatch sp, Point CameraPosition)
        {
            enemySprite.Draw(sp, (int)position.X - CameraPosition.X, (int)position.Y - CameraPosition.Y + Y_DISPLACEMENT_FOR_TILE_GRAPHICS);
        }        
    }
}
