/*
 * Builds a playable level from three text layouts, one character per tile, into column-major grids
 * of tiles for the collision layer, the background and the midground, and creates the player and
 * enemies from markers in the first layout. LoadContent has to run after the constructor and
 * before MoveCamera, MoveCameraVertically, Draw or Dispose, because it fills the grids, sets the
 * camera bounds and creates the font content manager. setCheat and setEnemies change what it
 * builds only if they are called before it. The two camera methods move cameraPosition within
 * bounds worked out during loading, and Draw reads it to pick the visible columns and to scroll
 * each layer at its own speed.
 */
namespace SuperScooter
{

    #region Using Statements
    using System;
    using System.IO;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    #endregion

    /// <summary>
    /// Represents the current level
    /// </summary>
    public class Level : IDisposable
    {
        #region Fields

        /// <summary>
        /// Added to the shade's alpha on each Draw call once the camera passes the shade start
        /// column; at 0.005 per call it takes about 100 calls to reach the maximum.
        /// </summary>
        private const float NIGHT_SHADE_ALPHA_CHANGE = 0.005f;
        /// <summary>
        /// Ceiling for the shade alpha; Draw stops raising it once this is reached, and nothing in
        /// this class lowers it again.
        /// </summary>
        private const float NIGHT_SHADE_ALPHA_MAX = 0.5f;

        /// <summary>
        /// Rooted at the per-level texture folder chosen in the constructor, so every texture name
        /// in LoadContent is looked up inside that level's folder.
        /// </summary>
        ContentManager content;

        // Physical structure of the level.
        private List<List<Tile>> tiles;


        /// <summary>
        /// Variables which store the tiles and their respective height and width.
        /// </summary>
        private List<List<Tile>> midground;
        /// <summary>
        /// Pixel width of the first midground image; Draw converts it to tiles to widen the
        /// midground's drawn column range, so images anchored just off-screen to the left still
        /// appear.
        /// </summary>
        private int midgroundWidth = 0;

       
        /// <summary>
        /// Background tiles and their information. 
        /// </summary>
        private List<List<Tile>> background;
        private int backgroundWidth = 0;
        private Texture2D stillBackground;

        private SpriteFont font;
        /// <summary>
        /// Created in LoadContent, not in the constructor, so Dispose relies on LoadContent having
        /// run first.
        /// </summary>
        private ContentManager contentFont;
        /// <summary>
        /// Read when LoadContent parses ceiling tiles, and on each Draw to show the cheat marker.
        /// </summary>
        private bool cheatOn = false;
        /// <summary>
        /// Only read by LoadContent; when false, enemy markers still become passable empty tiles
        /// but no enemy objects are created.
        /// </summary>
        private bool enemiesOn = true;

        // Represents current level number
        private int levelNumber;

        // Level content
        private Point playerStart = new Point();
        /// <summary>
        /// Row and column counts of each layout; Draw uses them as the upper bounds of its loops.
        /// </summary>
        private int numRows = 0;
        private int numCols = 0;
        private int numBackRows = 0;
        private int numBackCols = 0;
        private int numMidRows = 0;
        private int numMidCols = 0;
        private Texture2D nightShadeTexture;
        private float nightShadeAlpha = 0;
        /// <summary>
        /// Column of the last 'd' marker; -1 means none was found, and LoadContent then replaces it
        /// with numCols.
        /// </summary>
        private int nightShadeStart = -1;
        private Point finishLine = new Point();
        private Point levelSize;
        /// <summary>
        /// Pixel offset of the view's top-left corner in level space; Draw subtracts it, with X
        /// divided by 3 or 2 for the far layers, from each tile's position.
        /// </summary>
        private Point cameraPosition = new Point();
        /// <summary>
        /// Row index of the last '^' marker, or 0 if there is none; the camera is never moved above
        /// this row.
        /// </summary>
        private int CameraVerticalLock = 0;

        public Point FinishLine {
            get { return finishLine; }
        }

        public Point LevelSize {
            get { return levelSize; }
        }

        public Point CameraPosition {
            get { return cameraPosition; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new level.
        /// </summary>
        /// <param name="game">
        /// The game whose services will be used to construct a ContentManager.
        /// </param>
        /// <param name="levelNumber">
        /// The number which identifies the level to load.
        /// </param>
        public Level(Game game, int levelNumber) {
            // The level number picks the texture subfolder, e.g. level 2 loads from
            // Content\Textures\Level2.
            content = new ContentManager(game.Services, "Content\\Textures\\Level" + levelNumber);
            this.levelNumber = levelNumber;
            cameraPosition.X = 0;
        }

        #endregion

        public List<List<Tile>> Tiles {
            get { return tiles; }
        }

        /// <summary>
        /// Reads the per-level textures and the three layout files level{n}.txt,
        /// level{n}Background.txt and level{n}Midground.txt, filling tiles, background and
        /// midground as lists of columns, so a tile is addressed as [column][row]. The enemy arrays
        /// hold up to 100 of each kind; a 101st marker throws, and unused slots stay null. player1
        /// is replaced only if the layout has a 'p'; with several, the last one read wins. Every
        /// line of a layout is expected to have the same length, since numCols keeps only the last
        /// line's length.
        /// </summary>
        public void LoadContent(Game game, out Enemy1[] enemies, out Enemy2[] enemies2, ref player player1, string playerFileName) {
            enemies = new Enemy1[100];
            enemies2 = new Enemy2[100];
            string line;
            int enemyCount = 0;
            int enemy2Count = 0;

            // Load level tiles which the player will be interacting with
            // Load all level ground tiles
            Texture2D gtl = content.Load<Texture2D>("ground_top_left");
            Texture2D gtc = content.Load<Texture2D>("ground_top_center");
            Texture2D gtr = content.Load<Texture2D>("ground_top_right");
            Texture2D gbl = content.Load<Texture2D>("ground_bottom_left");
            Texture2D gbc = content.Load<Texture2D>("ground_bottom_center");
            Texture2D gbr = content.Load<Texture2D>("ground_bottom_right");

            // Load all level platforms
            Texture2D pl = content.Load<Texture2D>("platform_left");
            Texture2D pc = content.Load<Texture2D>("platform_center");
            Texture2D pr = content.Load<Texture2D>("platform_right");

            // Load other ground tiles
            Texture2D gil = content.Load<Texture2D>("ground_inverted_left");
            Texture2D gir = content.Load<Texture2D>("ground_inverted_right");
            Texture2D tl = content.Load<Texture2D>("trunkLeft");
            Texture2D tr = content.Load<Texture2D>("trunkRight");
            Texture2D tsl = content.Load<Texture2D>("trunkSplitleft");
            Texture2D tsr = content.Load<Texture2D>("trunkSplitright");
            Texture2D tpl = content.Load<Texture2D>("tree_platform_left");
            Texture2D tpc = content.Load<Texture2D>("tree_platform");
            Texture2D tpr = content.Load<Texture2D>("tree_platform_right");
            Texture2D end = content.Load<Texture2D>("empty");

            // Load food sprite
            Texture2D tGoal = content.Load<Texture2D>("acorn");

            // Load rock plateform
            Texture2D rock = content.Load<Texture2D>("rock");

            // Load tree obstacle
            Texture2D tree = content.Load<Texture2D>("tree");

            // Load ceiling tiles
            Texture2D cTile = content.Load<Texture2D>("ceiling_tile");

            // Load all level backgrounds
            Texture2D[] backSheet = new Texture2D[5];
            backSheet[0] = content.Load<Texture2D>("background1");
            backSheet[1] = content.Load<Texture2D>("background2");
            backSheet[2] = content.Load<Texture2D>("background3");
            backSheet[3] = content.Load<Texture2D>("background4");
            backSheet[4] = content.Load<Texture2D>("background5");
            // Only the first background image's width is used for culling, so the other images are
            // treated as no wider than it.
            backgroundWidth = backSheet[0].Width;

            // Load all midgrounds
            Texture2D[] midSheet = new Texture2D[5];
            midSheet[0] = content.Load<Texture2D>("midground1");
            midSheet[1] = content.Load<Texture2D>("midground2");
            midSheet[2] = content.Load<Texture2D>("midground3");
            midSheet[3] = content.Load<Texture2D>("midground4");
            midSheet[4] = content.Load<Texture2D>("midground5");
            midgroundWidth = midSheet[0].Width;

            // Load the night shade
            nightShadeTexture = content.Load<Texture2D>("night_shade");
            stillBackground = content.Load<Texture2D>("bg");

            // Load the font for level count
            contentFont = new ContentManager(game.Services, "Content/Fonts/");
            // Kept in its own content manager so Dispose unloads it separately from the level
            // textures.
            font = contentFont.Load<SpriteFont>("happy36");


            // Read in the level layout
            using StreamReader layout = new StreamReader("Content/Levels/level" + levelNumber + ".txt");
            using StreamReader background = new StreamReader("Content/Levels/level" + levelNumber + "Background.txt");
            using StreamReader midground = new StreamReader("Content/Levels/level" + levelNumber + "Midground.txt");


            // Read the layout to determine where to put each tile
            numRows = 0;
            numCols = 0;
            tiles = new List<List<Tile>>();
            int rowCount = 0;
            // The first ReadLine runs before EndOfStream is checked, so an empty file gives a null
            // line and line.Length throws.
            do {
                line = layout.ReadLine();
                numCols = line.Length;
                numRows++;
                for(int i = 0; i < numCols; i++) {
                    // Column i's list receives one tile per row, so tiles[i][rowCount] is the tile
                    // just added only when every earlier row had at least i + 1 characters.
                    tiles.Add(new List<Tile>());
                    switch(line[i]) {
                        case '+':
                            tiles[i].Add(new Tile(gtc, CollideType.Impassable, i, rowCount));
                            break;
                        case ')':
                            tiles[i].Add(new Tile(gtr, CollideType.Impassable, i, rowCount));
                            break;
                        case '(':
                            tiles[i].Add(new Tile(gtl, CollideType.Impassable, i, rowCount));
                            break;
                        case '=':
                            tiles[i].Add(new Tile(gbc, CollideType.Impassable, i, rowCount));
                            break;
                        case ']':
                            tiles[i].Add(new Tile(gbr, CollideType.Impassable, i, rowCount));
                            break;
                        case '[':
                            tiles[i].Add(new Tile(gbl, CollideType.Impassable, i, rowCount));
                            break;
                        case '-':
                            tiles[i].Add(new Tile(pc, CollideType.Platform, i, rowCount));
                            break;
                        case '~':
                            // The cheat flag is read only here at load time, so toggling it later
                            // changes ceiling collision only after the level is loaded again.
                            if(cheatOn)
                                tiles[i].Add(new Tile(cTile, CollideType.Impassable, i, rowCount));
                            else
                                tiles[i].Add(new Tile(cTile, CollideType.Passable, i, rowCount));
                            break;
                        case '>':
                            tiles[i].Add(new Tile(pr, CollideType.Platform, i, rowCount));
                            break;
                        case '<':
                            tiles[i].Add(new Tile(pl, CollideType.Platform, i, rowCount));
                            break;
                        case 'R':
                            tiles[i].Add(new Tile(rock, CollideType.Impassable, i, rowCount));
                            break;
                        case 'r':
                            tiles[i].Add(new Tile(rock, CollideType.Platform, i, rowCount));
                            break;
                        case 'T':
                            tiles[i].Add(new Tile(tree, CollideType.Impassable, i, rowCount));
                            break;
                        case 'L':
                            tiles[i].Add(new Tile(gir, CollideType.Impassable, i, rowCount));
                            break;
                        case 'J':
                            tiles[i].Add(new Tile(gil, CollideType.Impassable, i, rowCount));
                            break;
                        case 'u':
                            tiles[i].Add(new Tile(tl, CollideType.Platform, i, rowCount,
                                new Rectangle(20, 0, 40, 40)));
                            break;
                        case 'n':
                            tiles[i].Add(new Tile(tr, CollideType.Passable, i, rowCount));
                            break;
                        case 'U':
                            tiles[i].Add(new Tile(tl, CollideType.Passable, i, rowCount));
                            break;
                        case 'N':
                            tiles[i].Add(new Tile(tr, CollideType.Passable, i, rowCount));
                            break;
                        case 'V':
                            tiles[i].Add(new Tile(tsl, CollideType.Platform, i, rowCount));
                            break;
                        case 'M':
                            tiles[i].Add(new Tile(tsr, CollideType.Platform, i, rowCount));
                            break;
                        case '{':
                            tiles[i].Add(new Tile(tpl, CollideType.Platform, i, rowCount));
                            break;
                        case '_':
                            tiles[i].Add(new Tile(tpc, CollideType.Platform, i, rowCount));
                            break;
                        case '}':
                            tiles[i].Add(new Tile(tpr, CollideType.Platform, i, rowCount));
                            break;
                        case '*':
                            tiles[i].Add(new Tile(null, CollideType.Enemy2Platform, i, rowCount));
                            break;
                        case 'b':
                            tiles[i].Add(new Tile(null, CollideType.Boundary, i, rowCount));
                            break;
                        case 'B':
                            tiles[i].Add(new Tile(null, CollideType.Impassable, i, rowCount));
                            break;
                        case 'd':
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            // When several 'd' markers exist, the last one read sets the shade
                            // start column.
                            nightShadeStart = i;
                            break;
                        case '.':
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            break;
                        case 'X':
                            tiles[i].Add(new Tile(tGoal, CollideType.Passable, i, rowCount));
                            // The finish line is the centre of the acorn tile's bounding
                            // rectangle; a later 'X' overwrites an earlier one.
                            finishLine = tiles[i][rowCount].BoundingRectangle.Center;
                            break;
                        case 'p':
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            // The player is placed in pixels, column times tile width and row
                            // times tile height, while playerStart keeps the tile coordinates that
                            // position the camera after parsing.
                            player1 = new player(game, new Vector2(i * Tile.Width, rowCount * Tile.Height), playerFileName, ref tiles);
                            playerStart = new Point(i, rowCount);
                            break;
                        case '1':
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            // The tile is still added before this check, so disabling enemies
                            // leaves the grid's shape unchanged.
                            if(!enemiesOn)
                                break;
                            enemies[enemyCount] = new Enemy1(game, new Vector2(i * Tile.Width, rowCount * Tile.Height), ref tiles);
                            enemyCount++;
                            break;
                        case '2':
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            if(!enemiesOn)
                                break;
                            enemies2[enemy2Count] = new Enemy2(game, new Vector2(i * Tile.Width, rowCount * Tile.Height), ref tiles);
                            enemy2Count++;
                            break;
                        case '^':
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            // The last '^' read becomes the highest row the camera may show at its
                            // top edge.
                            CameraVerticalLock = rowCount;
                            break;
                        default:
                            tiles[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            break;
                    }
                }
                rowCount++;
            } while(!(layout.EndOfStream));

            // Starts the camera on the player's column but at least three columns in; e.g. a
            // player in column 1 gives 3 * Tile.SIZE, and one in column 10 gives 10 * Tile.SIZE.
            cameraPosition.X = (int)MathHelper.Clamp(playerStart.X, 3, numCols + 3) * Tile.SIZE;
            // Starts the camera as low as the level allows, so the bottom rows fill the screen,
            // but never above the lock row; e.g. 20 rows, a screen 15 tiles high and lock row 2
            // give Clamp(5, 2, 20) = 5, so Y is 5 * Tile.SIZE.
            cameraPosition.Y = (int)MathHelper.Clamp(numRows - SizeInTiles(Game1.CLIENT_HEIGHT), CameraVerticalLock, numRows) * Tile.SIZE;
            // With no 'd' marker the start becomes numCols, a column that the camera's start
            // position and MoveCamera's right limit keep it from passing, so the shade alpha stays
            // at 0.
            nightShadeStart = (nightShadeStart == -1) ? numCols : nightShadeStart;
            // Size minus one is the last valid pixel coordinate, e.g. 100 columns give X = 100 *
            // Tile.SIZE - 1.
            levelSize = new Point(numCols * Tile.SIZE - 1, numRows * Tile.SIZE - 1);

            numBackRows = 0;
            numBackCols = 0;
            this.background = new List<List<Tile>>();
            // Read the background layout to determine where to put each tile
            rowCount = 0;
            do {
                line = background.ReadLine();
                numBackCols = line.Length;
                numBackRows++;
                for(int i = 0; i < numBackCols; i++) {
                    this.background.Add(new List<Tile>());
                    // Digits 1 to 4 choose backSheet[0] to backSheet[3]; any other character gives
                    // an empty cell with a null avatar that Draw skips.
                    switch(line[i]) {
                        case '1':
                            this.background[i].Add(new Tile(backSheet[0], CollideType.Passable, i, rowCount));
                            break;
                        case '2':
                            this.background[i].Add(new Tile(backSheet[1], CollideType.Passable, i, rowCount));
                            break;
                        case '3':
                            this.background[i].Add(new Tile(backSheet[2], CollideType.Passable, i, rowCount));
                            break;
                        case '4':
                            this.background[i].Add(new Tile(backSheet[3], CollideType.Passable, i, rowCount));
                            break;
                        case '.':
                            this.background[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            break;
                        default:
                            this.background[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            break;
                    }
                }
                rowCount++;
            } while(!(background.EndOfStream));


            numMidRows = 0;
            numMidCols = 0;
            this.midground = new List<List<Tile>>();
            // Read the midground layout to determine where to put each tile
            rowCount = 0;
            do {
                line = midground.ReadLine();
                numMidCols = line.Length;
                numMidRows++;
                for(int i = 0; i < numMidCols; i++) {
                    this.midground.Add(new List<Tile>());
                    // Digits 1 to 5 choose midSheet[0] to midSheet[4]; any other character gives
                    // an empty cell that Draw skips.
                    switch(line[i]) {
                        case '1':
                            this.midground[i].Add(new Tile(midSheet[0], CollideType.Passable, i, rowCount));
                            break;
                        case '2':
                            this.midground[i].Add(new Tile(midSheet[1], CollideType.Passable, i, rowCount));
                            break;
                        case '3':
                            this.midground[i].Add(new Tile(midSheet[2], CollideType.Passable, i, rowCount));
                            break;
                        case '4':
                            this.midground[i].Add(new Tile(midSheet[3], CollideType.Passable, i, rowCount));
                            break;
                        case '5':
                            this.midground[i].Add(new Tile(midSheet[4], CollideType.Passable, i, rowCount));
                            break;
                        case '.':
                            this.midground[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            break;
                        default:
                            this.midground[i].Add(new Tile(null, CollideType.Passable, i, rowCount));
                            break;
                    }
                }
                rowCount++;
            } while(!(midground.EndOfStream));
        }

        /// <summary>
        /// Applies the whole shift only when the result stays strictly between 80 and LevelSize.X -
        /// 80 - CLIENT_WIDTH. A shift that would cross a limit is dropped rather than clamped, so
        /// near an edge a large step does nothing while a smaller one may still move; e.g. at X =
        /// 100 a shift of -30 is refused, since 70 is not above 80.
        /// </summary>
        public void MoveCamera(int shift) {
            if(cameraPosition.X + shift > 80 && cameraPosition.X + shift < LevelSize.X - 80 - Game1.CLIENT_WIDTH) {
                cameraPosition.X += shift;
            }
        }

        /// <summary>
        /// Applies the shift, then undoes it if the new Y is above the lock row or below the point
        /// where the bottom row meets the screen's bottom edge; unlike MoveCamera, both limits are
        /// inclusive.
        /// </summary>
        public void MoveCameraVertically(int shift) {
            cameraPosition.Y += shift;
            if(CameraPosition.Y < CameraVerticalLock * Tile.SIZE || cameraPosition.Y >
                (numRows - SizeInTiles(Game1.CLIENT_HEIGHT)) * Tile.SIZE) {
                cameraPosition.Y -= shift;
            }
        }

        /// <summary>
        /// Draws the level.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch) {
            // Calculate the visible range of tiles for the background
            int colstart = (cameraPosition.X / 3 - cameraPosition.X / 3 % Tile.SIZE) / Tile.SIZE - (SizeInTiles(backgroundWidth));
            // The background scrolls at a third of the camera speed. colstart is the column under
            // X / 3 minus the image width in tiles, and the range spans that width twice plus one
            // screen; e.g. X = 1200 with 40-pixel tiles and 400-pixel images gives colstart 10 -
            // 10 = 0 and colend 20 + CLIENT_WIDTH / 40.
            int colend = colstart + (2 * SizeInTiles(backgroundWidth)) + SizeInTiles(Game1.CLIENT_WIDTH);
            // Calculate the visible range of tiles for the midground
            int colstartM = (cameraPosition.X / 2 - cameraPosition.X / 2 % Tile.SIZE) / Tile.SIZE - (SizeInTiles(midgroundWidth));
            // The midground uses the same scheme at half the camera speed, widened by the
            // midground image width in tiles.
            int colendM = colstartM + (2 * SizeInTiles(midgroundWidth)) + SizeInTiles(Game1.CLIENT_WIDTH);
            // Calculate the visible range of tiles
            int colstartT = (cameraPosition.X - cameraPosition.X % Tile.SIZE) / Tile.SIZE - SizeInTiles(Tile.SIZE);
            // The collision layer moves with the camera; SizeInTiles(Tile.SIZE) is 1, so one extra
            // column on each side covers tiles that are only partly on screen.
            int colendT = colstartT + (2 * SizeInTiles(Tile.SIZE)) + SizeInTiles(Game1.CLIENT_WIDTH);
            // Clamping keeps the loops inside the grids: near the left edge the subtraction goes
            // negative, and near the right end the range runs past the last column.
            if(colstart < 0)
                colstart = 0;
            if(colstartM < 0)
                colstartM = 0;
            if(colstartT < 0)
                colstartT = 0;
            if(colend > numBackCols)
                colend = numBackCols;
            if(colendM > numMidCols)
                colendM = numMidCols;
            if(colendT > numCols)
                colendT = numCols;

            // Loop through each column being shown, drawing the background tiles
            for(int i = colstart; i < colend; ++i)
                for(int j = 0; j < numBackRows; ++j) {
                    // Empty cells have a null avatar and are skipped; every row is drawn, because
                    // only columns are culled.
                    if(background[i][j].Avatar != null)
                        spriteBatch.Draw(background[i][j].Avatar, new Vector2(i * Tile.Width
                            - cameraPosition.X / 3, j * Tile.Height - cameraPosition.Y), Color.White);
                }

            // Loop through each column being shown, drawing the tiles
            for(int i = colstartM; i < colendM; ++i)
                for(int j = 0; j < numMidRows; ++j) {
                    // Midground positions subtract half the camera X but the full camera Y, so the
                    // parallax is horizontal only.
                    if(midground[i][j].Avatar != null)
                        spriteBatch.Draw(midground[i][j].Avatar, new Vector2(i * Tile.Width
                            - cameraPosition.X / 2, j * Tile.Height - cameraPosition.Y), Color.White);
                }

            // Loop through each column being shown, drawing the tiles
            for(int i = colstartT; i < colendT; ++i)
                for(int j = 0; j < numRows; ++j) {
                    // The collision layer is offset by the full camera position, so it scrolls at
                    // exactly the rate the camera moves.
                    if(tiles[i][j].Avatar != null)
                        spriteBatch.Draw(tiles[i][j].Avatar, new Vector2(i * Tile.Width
                            - cameraPosition.X, j * Tile.Height - cameraPosition.Y), Color.White);
                }

            // Draw the night shade
            if(nightShadeAlpha < NIGHT_SHADE_ALPHA_MAX && cameraPosition.X / Tile.SIZE > nightShadeStart)
                nightShadeAlpha += NIGHT_SHADE_ALPHA_CHANGE;
            // The shade only darkens during calls made while the camera's column is past
            // nightShadeStart, and it keeps its alpha if the camera moves back; it is drawn at the
            // screen origin on every call with the current alpha.
            spriteBatch.Draw(nightShadeTexture, new Vector2(0, 0), new Color(Color.White, nightShadeAlpha));
           
            // The marker is drawn at a fixed screen position, independent of the camera, whenever
            // the cheat flag is on.
            if(cheatOn)
                spriteBatch.DrawString(font, ">8D", new Vector2(10, 560), Color.Red);

        }

        /// <summary>
        /// Unloads the level textures and the font; contentFont is only created by LoadContent, so
        /// calling this before LoadContent throws.
        /// </summary>
        public void Dispose() {
            content.Unload();
            contentFont.Unload();
        }

        /// <summary>
        /// Sets only the flag; Draw reacts on its next call, while ceiling collision changes only
        /// on the next LoadContent.
        /// </summary>
        public void setCheat(bool on) {
            if(on)
                cheatOn = true;
            else
                cheatOn = false;
        }

        /// <summary>
        /// Takes effect only on the next LoadContent call.
        /// </summary>
        public void setEnemies(bool on) {
            enemiesOn = on;
        }

        /// <summary>
        /// Integer division truncates, so a partial tile counts as none; e.g. 100 pixels with
        /// 40-pixel tiles give 2.
        /// </summary>
        private int SizeInTiles(int w) {
            return w / Tile.SIZE;
        }
    }
}
