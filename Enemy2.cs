/*
 * Moves, animates and retires a bouncing crane enemy on a grid of 40-pixel tiles. The constructor
 * loads the textures and then places the collision box. Each Update call reads the tiles around
 * the crane's position. It pushes the crane out of any solid neighbour one pixel at a time and
 * flips its horizontal or vertical speed, then adds the acceleration to the speed and the speed to
 * the position. TakeHit works in two stages. The first hit stops the crane rebounding, and the
 * second starts a fade-out. After the fade, Update does nothing more and Draw uses the position
 * saved when dying began.
 */
using System;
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
    public class Enemy2 : Collideable
    {
        /// <summary>
        /// Added to the vertical speed every frame while the crane is falling or level, so the
        /// speed grows by 0.09 pixels per frame, each frame.
        /// </summary>
        public const double GRAVITY = 0.09;
        public const int Y_DISPLACEMENT_FOR_TILE_GRAPHICS = 5;
        public const int HORIZONTAL_FRAME_GAP = 10;
        public const float SPRITE_DEFAULT_ALPHA = 1f;
        public const float SPRITE_ALPHA_CHANGE = 0.05f;

        Vector2 _spriteSpeed = new Vector2(0.5f, 0f);
        /// <summary>
        /// Acceleration added to _spriteSpeed each frame; only its Y part is ever changed.
        /// </summary>
        Vector2 _spriteBounce = new Vector2(0f, (float)GRAVITY);

        GraphicsDevice graphics;
        Game _game;

        Sprite enemySprite;
        Texture2D spriteTexture;

        Vector2 _dyingPosition;
        Vector2 _spritePosition;

        /// <summary>
        /// Set by the first TakeHit call; a second call only starts dying once this is true.
        /// </summary>
        bool lastBounce = false;
        bool dying = false;
        bool dead = false;
        bool visible = true;
        bool enabled = true;

        /// <summary>
        /// Position where the current upward bounce began; rising more than 120 pixels above it
        /// cuts the vertical speed to zero.
        /// </summary>
        Vector2 startOfBounce;
        /// <summary>
        /// Writes go to the inherited avatar, so SetPosition sizes the collision box from this
        /// still texture rather than from the animated sheet.
        /// </summary>
        public Texture2D Texture { get { return Avatar; } set { Avatar = value; } }
        List<List<Tile>> Tiles;
        public Vector2 Position { get { return _spritePosition; } }
        public Vector2 Speed { get { return _spriteSpeed; } }
        public Vector2 Bounce { get { return _spriteBounce; } }
        public Rectangle Shell { get { return shell; } }
        public bool Visible { get { return visible; } }
        public bool Enabled { get { return enabled; } }
        public bool Dead { get { return dead; } }
        /// <summary>
        /// LoadContent must run before Initialize, because SetPosition there takes the box size
        /// from the avatar and would fall back to a Tile.SIZE square without it.
        /// </summary>
        public Enemy2(Game game, Vector2 pos, ref List<List<Tile>> tiles)
        {
            _game = game;
            _spritePosition = pos;
            Tiles = tiles;
            LoadContent();
            Initialize();
        }

        public void LoadContent()
        {
            Texture = _game.Content.Load<Texture2D>(@"Textures\crane_still");
            spriteTexture = _game.Content.Load<Texture2D>(@"Textures\crane");
            enemySprite = new Sprite(_game, spriteTexture, Sprite.Direction.LEFT, Sprite.Direction.LEFT, 40, 80, HORIZONTAL_FRAME_GAP, 7, 6, -1);
            // The sprite is built facing LEFT and flipped once here; each horizontal bounce flips
            // it again alongside the sign change of the X speed.
            enemySprite.ChangeDirection();
        }

        public void Initialize()
        {
            graphics = _game.GraphicsDevice;
            SetPosition(_spritePosition);
            // Overrides the field's initial 0.5, so the crane starts moving one pixel per frame in
            // the positive X direction.
            _spriteSpeed = new Vector2(1, 0f);

            startOfBounce = _spritePosition;

        }

        /// <summary>
        /// Placeholders of type Passable, so CheckCollide reports no contact for any neighbour that
        /// has not been looked up yet.
        /// </summary>
        Tile currentBottom = new Tile(null, CollideType.Passable, 0, 0),
                   currentTop = new Tile(null, CollideType.Passable, 0, 0),
                   left1 = new Tile(null, CollideType.Passable, 0, 0),
                   right1 = new Tile(null, CollideType.Passable, 0, 0),
                   left2 = new Tile(null, CollideType.Passable, 0, 0),
                   right2 = new Tile(null, CollideType.Passable, 0, 0),
                   top = new Tile(null, CollideType.Passable, 0, 0),
                   top_right = new Tile(null, CollideType.Passable, 0, 0),
                   top_left = new Tile(null, CollideType.Passable, 0, 0),
                   bottom = new Tile(null, CollideType.Passable, 0, 0),
                   bottom_right = new Tile(null, CollideType.Passable, 0, 0),
                   bottom_left = new Tile(null, CollideType.Passable, 0, 0);

        /// <summary>
        /// Kept as fields but cleared each time they are acted on, so a request only lasts until
        /// the end of the frame that raised it.
        /// </summary>
        bool bounceUpDown = false, bounceLeftRight = false;
        public void Update(GameTime gameTime)
        {
            if (Enabled)
            {
                if (dying)
                {
                    // Alpha drops 0.05 per frame, so a crane at full alpha 1 fades out in about 20
                    // frames before being marked dead, disabled and hidden.
                    if (enemySprite.AlphaValue > 0)
                        enemySprite.AlphaValue -= SPRITE_ALPHA_CHANGE;
                    else
                    {
                        dead = true;
                        this.dying = false;
                        this.enabled = this.visible = false;
                    }
                }
                else
                {

                    // Screen Y grows downward, so this difference is the height risen since
                    // startOfBounce.
                    if (startOfBounce.Y - _spritePosition.Y > 120.0f)
                    {
                        _spriteSpeed.Y = 0.0f;
                    }

                    // While falling or level the normal gravity is restored, undoing the extra
                    // amounts the bounce methods add.
                    if (_spriteSpeed.Y >= 0.0f)
                    {
                        _spriteBounce.Y = (float)GRAVITY;
                    }

                    enemySprite.ChangeState();

                    // If any index falls outside the grid the exception is caught: neighbours read
                    // before the failing index hold new tiles, and the rest keep last frame's
                    // values.
                    try
                    {
                        // Grid cell of the crane's top-left corner; for example, position (130,
                        // 95) gives x = 3 and y = 2.
                        int x = (int)_spritePosition.X / Tile.SIZE;     
                        int y = (int)_spritePosition.Y / Tile.SIZE;
                        currentTop      = Tiles[x][y];
                        currentBottom   = Tiles[x][y + 1];
                        top             = Tiles[x][y-1];
                        top_right       = Tiles[x+1][y-1];
                        top_left        = Tiles[x-1][y-1];
                        right1          = Tiles[x+1][y];
                        left1           = Tiles[x-1][y];
                        right2          = Tiles[x+1][y+1];
                        left2           = Tiles[x-1][y+1];
                        bottom          = Tiles[x][y+2];
                        bottom_right    = Tiles[x+1][y+2];
                        bottom_left     = Tiles[x-1][y+2];
                    }
                    catch (Exception errMessage)
                    {                        
                    }

                    // The crane's own cells being solid means it is inside a wall, so both
                    // directions are reversed.
                    if (currentTop.collideType == CollideType.Impassable || currentBottom.collideType == CollideType.Impassable)
                    {
                        bounceLeftRight = true;
                        bounceUpDown = true;
                    }

                    int i = 0;                    
                    // A solid tile on the left pushes the crane right until the box is clear, then
                    // reverses its X speed.
                    if (CheckCollide(left1, false) || CheckCollide(left2, false) || CheckCollide(top_left, false) || CheckCollide(bottom_left, false))
                    {
                        while (CheckCollide(left1, false) || CheckCollide(left2, false) || CheckCollide(top_left, false) || CheckCollide(bottom_left, false))
                        {
                            _spritePosition.X += 1.0f;
                            SetPosition(_spritePosition);
                        }
                        bounceLeftRight = true;
                    }
                    
                    // Passing true lets Platform and Enemy2Platform tiles count as ground below
                    // the crane. The lift is capped at 10 pixels per frame.
                    if (CheckCollide(bottom, true) || CheckCollide(bottom_right, true))
                    {
                        while((CheckCollide(bottom, true) || CheckCollide(bottom_right, true)) && i < 10)
                        {   
                            _spritePosition.Y -= 1.0f;
                            SetPosition(_spritePosition);

                            i++;
                        }
                        // If the lift left the crane overlapping the tile above its cell, it is
                        // shifted one tile-width per unit of X speed in its direction of travel.
                        // At speed 1 that is 40 pixels.
                        if(shell.Intersects(Tiles[(int)_spritePosition.X / Tile.SIZE][(int)_spritePosition.Y / Tile.SIZE - 1].BoundingRectangle))
                            MoveOutOfWay(new Vector2(_spriteSpeed.X * Tile.SIZE, 0)); //keep walking at the same direction
                        bounceUpDown = true;
                    }

                    if (CheckCollide(right1, false) || CheckCollide(right2, false) || CheckCollide(top_right, false) || CheckCollide(bottom_right, false))
                    {
                        while (CheckCollide(right1, false) || CheckCollide(right2, false) || CheckCollide(top_right, false) || CheckCollide(bottom_right, false))
                        {
                            _spritePosition.X -= 1.0f;
                            SetPosition(_spritePosition);
                        }
                        bounceLeftRight = true;
                    }

                    // Ceiling hits push the crane down until it is clear and trigger a vertical
                    // bounce.
                    if (CheckCollide(top, false) || CheckCollide(top_right, false) || CheckCollide(top_left, false))
                    {
                        while (CheckCollide(top, false) || CheckCollide(top_right, false) || CheckCollide(top_left, false))
                        {
                            _spritePosition.Y += 1.0f;
                            SetPosition(_spritePosition);
                        }
                        bounceUpDown = true;
                    }

                    if (bounceUpDown)
                    {
                        BounceOnVertical();
                        bounceUpDown = false;
                    }

                    if (bounceLeftRight)
                    {
                        BounceOnHorizontal();
                        // The sprite is flipped together with the X speed so the drawn facing
                        // follows the movement.
                        enemySprite.ChangeDirection();
                        bounceLeftRight = false;
                    }
                    
                    //allow for the sprite to be dying while bouncing
                    if (!dying && !dead)
                    {
                        // Speed is updated before position, so this frame's acceleration already
                        // affects this frame's move.
                        _spriteSpeed = _spriteSpeed + Bounce;
                        _spritePosition = _spritePosition + Speed;
                        SetPosition(_spritePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Impassable tiles block from every side. Platform and Enemy2Platform tiles block only
        /// when tested as ground below (isBottom true).
        /// </summary>
        private bool CheckCollide(Tile tile, bool isBottom)
        {
            return shell.Intersects(tile.BoundingRectangle) && (tile.collideType == CollideType.Impassable || ((tile.collideType == CollideType.Platform || tile.collideType == CollideType.Enemy2Platform) && isBottom));
        }

        public void BounceOnVertical()
        {
            if (!dying) {
                // The bounce height limit is measured from here, so it is reset only when landing
                // or level, not when hitting a ceiling.
                if (_spriteSpeed.Y >= 0.0f)
                    startOfBounce = _spritePosition;

                // After the first hit, acceleration and vertical speed are cleared, so the branch
                // below forces a downward speed of 1 and the crane stays on the ground instead of
                // rebounding.
                if (lastBounce) {
                    _spriteBounce = _spriteBounce * 0.0f;
                    _spriteSpeed.Y = 0.0f;
                } else
                    _spriteBounce.Y = (float)GRAVITY;
                
                // Otherwise the vertical speed is mirrored. For example, landing at 2.0 leaves at
                // -2.0, and with 0.095 deceleration it peaks after about 21 frames.
                if (_spriteSpeed.Y == 0)
                    _spriteSpeed.Y = 1.0f;
                else
                    _spriteSpeed.Y = _spriteSpeed.Y * -1;
                
                _spriteBounce.Y = _spriteBounce.Y + 0.005f;
            }
        }

        public void BounceOnHorizontal()
        {
            _spriteSpeed.X = _spriteSpeed.X * -1;
            // The small extra vertical acceleration lasts only until Update resets it while the
            // crane falls or is level.
            _spriteBounce.Y = _spriteBounce.Y + 0.001f;
        }

        public void MoveOutOfWay(Vector2 v)
        {
            // Changes only the stored position; the collision box follows at the next SetPosition
            // call.
            _spritePosition += v;
        }

        public void TakeHit()
        {
            if (!lastBounce)
            {
                lastBounce = true;
                // Keeps the horizontal speed and clears the vertical one, so the crane drops and
                // then lands without rebounding.
                _spriteSpeed = new Vector2(_spriteSpeed.X, 0.0f);
            }
            else
            {
                dying = true;
                // The position is saved before the box is replaced by a zero-size rectangle at the
                // origin, so Draw can still place the fading sprite.
                _dyingPosition = new Vector2(shell.Left, shell.Top);
                shell = new Rectangle(0, 0, 0, 0);
                enemySprite.KillSprite();

                _spriteSpeed = new Vector2(0.0f, 0.0f);
            }
        }

        public void Draw(SpriteBatch spriteBatch, Point CameraPosition)
        {
            if (dying)
                enemySprite.Draw(spriteBatch, (int)(_dyingPosition.X - CameraPosition.X), (int)_dyingPosition.Y - CameraPosition.Y + Y_DISPLACEMENT_FOR_TILE_GRAPHICS);
            else
                enemySprite.Draw(spriteBatch, shell.X - CameraPosition.X, shell.Y - CameraPosition.Y + Y_DISPLACEMENT_FOR_TILE_GRAPHICS);
        }
    }
}
