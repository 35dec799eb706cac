namespace SuperScooter
{

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// A class that will display a sprite (animated picture) to the screen
    /// This selects rectangles on a long horizontal source image in order
    /// to draw more than one picture to the screen in order to show different
    /// movement or behavior
    /// </summary>
    class Sprite {
        /// <summary>
        /// This enum represents the direction the sprite is facing or will move
        /// </summary>
        public enum Direction { LEFT, RIGHT };

        /// <summary>
        /// This specifies how long a sprite should wait before it changes states in
        /// the sprite sheet or plays its next animation
        /// </summary>
        public const int FRAME_LENGTH = 100;

        private Game game;
        /// <summary>
        /// Milliseconds accumulated toward FRAME_LENGTH since the last frame change.
        /// </summary>
        private int elapsed = 0;
        private Texture2D sourceImage = null;
        private dimensions frameDimensions;
        /// <summary>
        /// Pixels between adjacent frames in the sheet, so frame n starts at n * (width + gap).
        /// </summary>
        private int horizontleGap;
        private int stateCount;
        private int currentState;
        private int deathState;
        private int standingState;
        private Direction sourceDirection;
        private Direction currentDirection;
        private float alphaValue = 1;

        /// <summary>
        /// Keeps track of images rotation as it is drawn to the screen.
        /// </summary>
        private float rotation = 0;

        /// <summary>
        /// Get the width of a sprite
        /// </summary>
        public int SpriteWidth {
            get { return frameDimensions.width; }
        }

        /// <summary>
        /// Get the height of a sprite
        /// </summary>
        public int SpriteHeight {
            get { return frameDimensions.height; }
        }

        /// <summary>
        /// Get the number of actual different states a sprite can be in
        /// This means the number of pictures within the long horizontal image
        /// that can actually be used to make an animation
        /// </summary>
        public int StateCount {
            get { return stateCount; }
        }

        /// <summary>
        /// Get the source for the sprite, all the separate frames conveniently stitched together
        /// that can all very easily be selected and pasted by a spritebatch manager
        /// </summary>
        public Texture2D SourceImage {
            get { return sourceImage; }
        }

        /// <summary>
        /// Get the state that describes the current horizontal frame of a sprite
        /// This tells us which rectangle to draw
        /// </summary>
        public int CurrentState {
            get { return currentState; }
        }

        /// <summary>
        /// Get or set the designated 'Death' state of a sprite
        /// Note...the death state and the standing state can NOT be the same
        /// </summary>
        public int DeathState {
            // Out-of-range values are ignored and the previous state is kept. The constructor
            // assigns both states without this check.
            set { if (value >= 0 && value < stateCount) deathState = value; }
            get { return deathState; }
        }

        /// <summary>
        /// Get or set the designated standing still state of a sprite
        /// which is the uniquely drawn frame that isn't part of an animation
        /// and should not cycle	
        /// </summary>
        public int StandingState {
            set { if (value >= 0 && value < stateCount) standingState = value; }
            get { return standingState; }
        }

        /// <summary>
        /// Get the direction that the sprite is originally facing in the source image
        /// </summary>
        public Direction SourceDirection {
            get { return sourceDirection; }
        }

        /// <summary>
        /// Get or set the current direction that the sprite will appear to be facing 
        /// </summary>
        public Direction CurrentDirection {
            set { currentDirection = value; }
            get { return currentDirection; }
        }

        /// <summary>
        /// Allow setting a alphavalue for drawing the sprite
        /// </summary>
        public float AlphaValue {
            // Clamped to 0..1 and used as the tint alpha in the Draw overload without a color.
            set { alphaValue = MathHelper.Clamp(value, 0f, 1f); }
            get { return alphaValue; }
        }

        /// <summary>
        /// Constructor for sprite, mainly just initializes a sprite
        /// </summary>
        /// <param name="game">The running game that this sprite belongs to</param>
        /// <param name="imageSource">The source image for the animation sprite-sheet</param>
        /// <param name="imageFacingDirection">The direction the image source faces</param>
        /// <param name="initialMovementDirection">The starting direction for the image to be facing / moving</param>
        /// <param name="frameWidth">The width of each frame</param>
        /// <param name="frameHeight">The height of each frame</param>
        /// <param name="horizontleSpaceSize">The horizontal gap to skip over to get to the next frame (dependent on your source image space size)</param>
        /// <param name="numberOfStates">The total number of states to be recorded</param>
        /// <param name="deadState">The number represented by the frame that represents the dead state</param>
        /// <param name="stillState">The number represented by the frame that represents the still state</param>
        public Sprite(Game game, Texture2D imageSource, Direction imageFacingDirection,
                    Direction initialMovementDirection, int frameWidth, int frameHeight,
                    int horizontleSpaceSize, int numberOfStates, int deadState, int stillState) {
            this.game = game;
            sourceImage = imageSource;
            sourceDirection = imageFacingDirection;
            currentDirection = initialMovementDirection;
            frameDimensions.width = frameWidth;
            frameDimensions.height = frameHeight;
            horizontleGap = horizontleSpaceSize;
            stateCount = numberOfStates;
            deathState = deadState;
            standingState = stillState;
        }

        /// <summary>
        /// This will cause the sprite to iterate and change states in order to show animation
        /// It should be called once as often as possible so the animation always transitions smoothly
        /// </summary>
        public void ChangeState() {
            // In the death state the animation stays frozen. The standing state does not freeze
            // it, because the next change moves on from it.
            if(currentState != deathState) {
                // Adds the game's fixed target step rather than the real time since the last call,
                // and only the Milliseconds part of the TimeSpan. At 60 fps that is about 16 ms
                // per call, so the frame changes on the seventh call (112 > 100).
                elapsed += game.TargetElapsedTime.Milliseconds;
                if(elapsed > FRAME_LENGTH) {
                    // Any overshoot past FRAME_LENGTH is dropped rather than carried into the next
                    // frame.
                    elapsed = 0;
                    // Skips the death and standing frames while cycling. At least one state must
                    // be neither of them, or this loop never ends.
                    do {
                        currentState = (currentState + 1 < stateCount) ? currentState + 1 : 0;
                    } while(currentState == deathState || currentState == standingState);
                }
            }
        }

        /// <summary>
        /// This will change the movement and direction the sprite represents
        /// So in other words, if it's facing right it will face left and vice versa
        /// </summary>
        public void ChangeDirection() {
            currentDirection = (currentDirection == Direction.RIGHT) ? Direction.LEFT : Direction.RIGHT;
        }


        /// <summary>
        /// Draw a sprite for the game and apply a rotation to it to face in the right direction
        /// when the character is supposed to be upsidedown. This function should only be used
        /// for top level enemies or level 2 enemies. This function also changes the direction
        /// the sprite is facing.
        /// </summary>
        public void FlipSpriteUpSideDown() {
            // A half turn also mirrors left to right, so toggling the direction keeps the sprite
            // facing the same way, now upside down.
            rotation = MathHelper.Pi;
            ChangeDirection();
        }


        /// <summary>
        /// This function changes the direction and rotation of the direction for top level enemies
        /// or level 2 enemies. The should be used to rotate the sprite when the direction of the scooter
        /// should be upright.
        /// </summary>
        public void FlipSpriteRightSideUp() {
            // Toggles back, so an upside-down flip followed by this one leaves the direction as it
            // started.
            rotation = 0;
            ChangeDirection();
        }

        /// <summary>
        /// This method stills the sprite to a specific state
        /// It should only be used when a player doesn't have play time yet or when
        /// the sprite should stop moving altogether
        /// </summary>
        public void StandSprite() {
            if(standingState >= 0 && standingState < stateCount)
                currentState = standingState;
        }

        /// <summary>
        /// This method stills the sprite to specific dead state
        /// It should only be used when the player should die and the sprite should represent this
        /// </summary>
        public void KillSprite() {
            if(deathState >= 0 && deathState < stateCount)
                currentState = deathState;
        }

        /// <summary>
        /// Draws a sprite at the specified x,y location facing the direction the sprite is viewed as moving towards
        /// The location is about the center of the sprite area, so imagine a box drawn around the point location that fits 
        /// exactly around a specific images dimensions - that is what is painted to reflect the sprite				
        /// </summary>
        /// <param name="spriteBatch">The sprite batch rendering manager</param>
        /// <param name="x">The x location of the center of where to draw the sprite on-screen</param>
        /// <param name="y">The y location of the center of where to draw the sprite on-screen</param>
        public void Draw(SpriteBatch spriteBatch, int x, int y) {
            // The destination is the frame's own size, so nothing is scaled. Position (x+20, y+20)
            // with origin (20, 20) puts the frame's top-left at (x, y) when unrotated, and
            // rotation pivots 20 pixels in from that corner, the center only for 40x40 frames.
            Rectangle sourceRect = getCurrentDrawRect();

            // Draw the sprite scaled the appropriate amount - in its given direction
            if(currentDirection == sourceDirection)
                spriteBatch.Draw(sourceImage, new Rectangle(x + 20, y + 20, frameDimensions.width, frameDimensions.height), sourceRect, new Color(255, 255, 255, alphaValue), rotation, new Vector2(20, 20), SpriteEffects.None, 0f);
            else
                spriteBatch.Draw(sourceImage, new Rectangle(x + 20, y + 20, frameDimensions.width, frameDimensions.height), sourceRect, new Color(255, 255, 255, alphaValue), rotation, new Vector2(20, 20), SpriteEffects.FlipHorizontally, 0f);
        }


        /// <summary>
        /// Draws a sprite at the specified x,y location facing the direction the sprite is viewed as moving towards
        /// The location is about the center of the sprite area, so imagine a box drawn around the point location that fits 
        /// exactly around a specific images dimensions - that is what is painted to reflect the sprite				
        /// </summary>
        /// <param name="spriteBatch">The sprite batch rendering manager</param>
        /// <param name="x">The x location of the center of where to draw the sprite on-screen</param>
        /// <param name="y">The y location of the center of where to draw the sprite on-screen</param>
        /// <param name="color">The color of the sprite, useful for enemies of the same sprite type to have different colors</param>
        public void Draw(SpriteBatch spriteBatch, int x, int y, Color color) {
            // Placement matches the other overload. The given color replaces the alpha tint, so
            // AlphaValue has no effect here.
            Rectangle sourceRect = getCurrentDrawRect();

            // Draw the sprite scaled the appropriate amount - in its given direction
            if(currentDirection == sourceDirection)
                spriteBatch.Draw(sourceImage, new Rectangle(x + 20, y + 20, frameDimensions.width, frameDimensions.height), sourceRect, color, rotation, new Vector2(20, 20), SpriteEffects.None, 0f);
            else
                spriteBatch.Draw(sourceImage, new Rectangle(x + 20, y + 20, frameDimensions.width, frameDimensions.height), sourceRect, color, rotation, new Vector2(20, 20), SpriteEffects.FlipHorizontally, 0f);
        }

        /// <summary>
        /// Simple function that returns a rectangle calculated by how many states
        /// the sprite is in and other information about the source image's animation
        /// layout
        /// </summary>
        /// <returns></returns>
        private Rectangle getCurrentDrawRect() {
            // Only the top row of the sheet is read. For example, width 40, gap 2 and state 3 give
            // a source x of 126.
            return new Rectangle(currentState * (frameDimensions.width + horizontleGap), 0,
                frameDimensions.width, frameDimensions.height);
        }

        /// <summary>
        /// Simple struct drawn from game development 3
        /// </summary>
        public struct dimensions {
            /// <summary>
            /// Frame width and height in pixels, read from the sheet without scaling.
            /// </summary>
            public int width;
            public int height;
        }
    }
}
