/*
 * Runs an XNA platform game with a front-end of menus. LoadContent loads fonts, songs, sound
 * effects, menu textures and sprite previews once, and builds each MMenu. After that, Update and
 * Draw read the same set of boolean state flags in the same order. Main menu, instructions,
 * options and credits each get a branch, and the first flag that is true decides what runs. When
 * none of them is set, the game is in a level, in a game-over screen or in a level-won screen. A
 * level is always created in the same order: new Level, setCheat, setEnemies, then LoadContent,
 * which fills the enemy arrays and the player. The keyboard state from the previous frame is kept,
 * so most actions fire only on the frame a key goes down.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperScooter
{ 
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Horizontal step in pixels, used both for the player's move and for the camera scroll
        /// while Left or Right is held, so the two stay in step.
        /// </summary>
        public const int SHIFT = 6;
        /// <summary>
        /// Back-buffer size applied in Initialize. Half of this width (CLIENT_WIDTH &gt;&gt; 1 =
        /// 400) is the centre line for overlay text and the right-hand scroll threshold, and a
        /// quarter (&gt;&gt; 2 = 200) is the left-hand one.
        /// </summary>
        public const int CLIENT_WIDTH = 800;
        public const int CLIENT_HEIGHT = 600;
        /// <summary>
        /// Number of playable levels. bgMusic needs MAX_LEVEL + 1 slots because index 0 holds the
        /// menu song, while timers is indexed with currentLevel - 1.
        /// </summary>
        public const int MAX_LEVEL = 4;
        /// <summary>
        /// Used only as the timer's starting value; every level start, advance and retry overwrites
        /// timer from the timers array.
        /// </summary>
        public const int DEFAULT_TIME_LIMIT = 100;
        /// <summary>
        /// Lives are decremented on each retry and the game ends when the player is dead with zero
        /// lives left. Starting from 4 this allows four retries, so five attempts in all:
        /// 4→3→2→1→0, then the next death goes to game over.
        /// </summary>
        public const int START_LIVES = 4;
        /// <summary>
        /// Must match the seven colour items in colorOptionsMenu and the seven preview textures
        /// loaded into spriteChoices.
        /// </summary>
        public const int SPRITE_CHOICE_COUNT = 7;
        public const int INITIAL_LEVEL = 1;

        #region fields

        //Graphics fields (SpriteBatch, Level, Enemy, Player, Menus, Texture arrays)
        #region graphics

        private GraphicsDeviceManager graphics;
        /// <summary>
        /// Shared by every Draw branch; each branch wraps its drawing in its own Begin/End pair.
        /// </summary>
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Replaced on Play Game, on each level advance and on each retry, and Dispose is called on
        /// the old one first. It is null until a game is started.
        /// </summary>
        private Level level;

        /// <summary>
        /// Both arrays are handed out by Level.LoadContent. The update and draw loops stop at the
        /// first null entry, so the used enemies must sit at the front with any empty slots after
        /// them.
        /// </summary>
        private Enemy1[] enemies1;
        private Enemy2[] enemies2;
        /// <summary>
        /// Passed by ref to Level.LoadContent, which may replace the instance on every level load.
        /// </summary>
        private player player1;

        private MMenu mainMenu;
        private MMenu instructionsMenu;
        /// <summary>
        /// Indexed with currentInstructionPanel - 1, because the panel counter is 1-based.
        /// </summary>
        private Texture2D[] instructionPanels;
        private MMenu optionsMenu;
        private MMenu soundOptionsMenu;
        private MMenu musicOptionsMenu;
        private MMenu colorOptionsMenu;
        private MMenu creditsMenu;
        private Texture2D[] creditsPanels;

        private SoundEffect[] soundEffects;

        /// <summary>
        /// A key counts as pressed only when it is down now and was up in this stored state. This
        /// keeps a held Enter from activating menu items on several frames in a row.
        /// </summary>
        private KeyboardState previousKeyboardState;
        /// <summary>
        /// Menu labels, used both to add items and to compare against CurrentlySelectedItem. C# ==
        /// on strings compares values, so the label text itself is the key.
        /// </summary>
        private string _playGame = "Play Game";
        private string _instructions = "Instructions";
        private string _options = "Options";
        private string _credits = "Credits";
        private string _quit = "Quit";
        private string _blank = "";

        private string _next = "Next";
        private string _prev = "Prev";
        private string _returnToMain = "Return to Main Menu";
        /// <summary>
        /// The 1-based panel counter wraps between 1 and this count. The visibility switch in
        /// Update and the draw switch both handle exactly panels 1 to 4.
        /// </summary>
        private int instructionPanelCount = 4;
        private int currentInstructionPanel = 1;

        private string _selectSpriteColor = "Select Sprite Color";
        private string _soundOptions = "Sound Effects";
        private string _musicOptions = "Background Music";
        private string _on = "On";
        private string _off = "Off";

        /// <summary>
        /// Preview textures shown in the colour submenu, indexed 0 to 6 in the same order as the
        /// colour menu items.
        /// </summary>
        private Texture2D[] spriteChoices = new Texture2D[SPRITE_CHOICE_COUNT];
        /// <summary>
        /// Empty means the default brown sprite; any other value is a lowercase suffix. The level
        /// asset name is built from it, for example "red" gives "squirrel_red" and "" gives
        /// "squirrel".
        /// </summary>
        private string spriteColor = "";
        private string _brown = "Brown";
        private string _red = "Red";
        private string _orange = "Orange";
        private string _yellow = "Yellow";
        private string _green = "Green";
        private string _blue = "Blue";
        private string _purple = "Purple";
        private string _reset = "Reset";
        private string _save = "Save";

        /// <summary>
        /// Two credits panels, counted from 1 like the instructions panels.
        /// </summary>
        private int creditsPanelCount = 2;
        private int currentCreditsPanel = 1;
        #endregion
        //game state fields for the menu/level progression
        private bool inMainMenu = true;
        /// <summary>
        /// Only one of these screen flags is meant to be true at a time; each menu transition sets
        /// its own flag and clears the others.
        /// </summary>
        private bool inInstructions = false;
        private bool inCredits = false;
        private bool inOptions = false;
        private bool inColorOptions = false;
        /// <summary>
        /// Sub-screen flags, checked only while inOptions is true; colour, then sound, then music
        /// wins if more than one is set.
        /// </summary>
        private bool inSoundOptions = false;
        private bool inMusicOptions = false;
        /// <summary>
        /// Toggled by P on any screen. Starting a game and leaving a game-over screen both reset it
        /// to false.
        /// </summary>
        private bool pause = false;
        /// <summary>
        /// Set when the player reaches the finish line; the level then waits for Enter before
        /// scoring and advancing.
        /// </summary>
        private bool won = false;
        /// <summary>
        /// gameOverWin follows finishing the last level and gameOverLose follows a death with no
        /// lives left. Either one makes Draw show an end screen in place of the level.
        /// </summary>
        private bool gameOverWin = false;
        private bool gameOverLose = false;
        /// <summary>
        /// Gates the per-frame enemy, player, camera, finish and timer updates, which run after the
        /// input handling in Update.
        /// </summary>
        private bool levelActive = false;
        /// <summary>
        /// Public toggles set by key combinations in Update. They are read only when a Level is
        /// created, so a change takes effect at the next level load.
        /// </summary>
        public bool clingOn = false;
        public bool enemiesOn = true;
        /// <summary>
        /// Latch that makes the death sound play once per death instead of on every frame the
        /// player stays dead. The menu branches clear it.
        /// </summary>
        private bool playerDead = false;
        private bool playSoundEffects = true;

        /// <summary>
        /// 1-based level number, used directly as the bgMusic index and minus one as the timers
        /// index.
        /// </summary>
        private int currentLevel = INITIAL_LEVEL;
        /// <summary>
        /// totalScore holds points from finished levels, and levelScore holds points from the
        /// current attempt. A retry clears levelScore, so kills made during a failed attempt are
        /// lost.
        /// </summary>
        private int totalScore = 0;
        private int levelScore = 0;
        /// <summary>
        /// Countdown in seconds. It is a float so fractional frame times add up; the HUD and the
        /// bonus use its truncated integer value.
        /// </summary>
        private float timer = DEFAULT_TIME_LIMIT;
        private float[] timers = new float[MAX_LEVEL];
        private int lives = START_LIVES;

        private Song[] bgMusic = new Song[MAX_LEVEL+1];
        /// <summary>
        /// Maps effect names to indices in soundEffects. The values are stored boxed and are cast
        /// back to int at each lookup.
        /// </summary>
        private Hashtable soundEffectNames = new Hashtable();
        /// <summary>
        /// Twenty slots are allocated, but LoadContent fills only indexes 0 to 7.
        /// </summary>
        private SpriteFont[] Fonts = new SpriteFont[20];
        #endregion
        #region game_initialization , loading and unloading

        /// <summary>
        /// Constructor </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Every Content.Load path below is relative to this folder.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // In XNA, base.Initialize calls LoadContent. Content is therefore loaded before the
            // 800x600 back-buffer size is applied just below.
            base.Initialize();
            graphics.PreferredBackBufferWidth = CLIENT_WIDTH;
            graphics.PreferredBackBufferHeight = CLIENT_HEIGHT;
            graphics.ApplyChanges();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            #region load fonts, music, sound effects, textures

            #region load fonts
            // Menus and overlays pick fonts by index: 1 (size 18) for small text, 2 (30) for
            // titles and 3/4 (36/48) for the main menu.
            Fonts[0] = Content.Load<SpriteFont>("Fonts/defaultFont");
            Fonts[1] = Content.Load<SpriteFont>("Fonts/happy18");
            Fonts[2] = Content.Load<SpriteFont>("Fonts/happy30");
            Fonts[3] = Content.Load<SpriteFont>("Fonts/happy36");
            Fonts[4] = Content.Load<SpriteFont>("Fonts/happy48");
            Fonts[5] = Content.Load<SpriteFont>("Fonts/happy60");
            Fonts[6] = Content.Load<SpriteFont>("Fonts/happy72");
            Fonts[7] = Content.Load<SpriteFont>("Fonts/cambria18");
            #endregion
            #region general bg music, level bg music
            // Per-level time limits in seconds, indexed by currentLevel - 1. Level 2, for example,
            // starts with timers[1] = 46.
            timers[0] = 31;
            timers[1] = 46;
            timers[2] = 61;
            timers[3] = 61;
            //general, main/sub menu music
            bgMusic[0] = Content.Load<Song>("Sound/BackMusic2");
            //each level's BG music
            for(int i=INITIAL_LEVEL; i <= MAX_LEVEL; i++)
            {
                // Asset names are built from the level number, so levels 1 to 4 need songs
                // "Sound/level1" to "Sound/level4" at bgMusic[1] to bgMusic[4].
                bgMusic[i] = Content.Load<Song>("Sound/level" + i);
            }
            // Menu music starts at load time. IsRepeating stays set on the player, so later Play
            // calls for level songs also loop.
            MediaPlayer.Play(bgMusic[0]);
            MediaPlayer.IsRepeating = true;
            #endregion
            #region sound effects

            // Four slots, one for each name registered below; every later Play call looks its
            // index up through soundEffectNames.
            soundEffects = new SoundEffect[4];
            soundEffectNames["jump"] = 0;
            soundEffects[(int)soundEffectNames["jump"]] = Content.Load<SoundEffect>("Sound/Jump");

            soundEffectNames["kill"] = 1;
            soundEffects[(int)soundEffectNames["kill"]] = Content.Load<SoundEffect>("Sound/Kill");

            soundEffectNames["die"] = 2;
            soundEffects[(int)soundEffectNames["die"]] = Content.Load<SoundEffect>("Sound/Die");

            soundEffectNames["redo"] = 3;
            soundEffects[(int)soundEffectNames["redo"]] = Content.Load<SoundEffect>("Sound/Scratch");
            #endregion
            #region textures

            #region menu backgrounds
            // One background, pointer image, start position and colour pair are shared by every
            // menu built below, so changing them here restyles them all.
            Texture2D background = Content.Load<Texture2D>("Textures/mainMenuBG");
            Texture2D pointer = Content.Load<Texture2D>("Textures/acorn");
            Vector2 menuPosition = new Vector2(100, 250);
            Color normalColor = new Color(117, 87, 58);
            Color selectedColor = Color.White;
            mainMenu = new MMenu(menuPosition, background, pointer, Fonts[3], Fonts[4]);
            mainMenu.MenuItemPaddingCoefficient = .1f;
            mainMenu.AbsolutePadding = false;
            mainMenu.NormalColor = normalColor;
            mainMenu.SelectedColor = selectedColor;
            mainMenu.AddMenuItem(_playGame);
            mainMenu.AddMenuItem(_instructions);
            mainMenu.AddMenuItem(_options);
            mainMenu.AddMenuItem(_credits);
            mainMenu.AddMenuItem(_quit);
            mainMenu.Visible = true;
            inMainMenu = true;

            // Instructions items get fixed screen positions. Update shows or hides Prev and Next
            // depending on which panel is open.
            instructionsMenu = new MMenu(menuPosition, background, pointer, Fonts[2], Fonts[3]);
            instructionsMenu.Visible = false;
            inInstructions = false;
            instructionsMenu.NormalColor = normalColor;
            instructionsMenu.SelectedColor = selectedColor;
            instructionsMenu.AddMenuItem(_prev, new Vector2(70, 500), Color.White);
            instructionsMenu.AddMenuItem(_next, new Vector2(325, 500), Color.White);
            instructionsMenu.AddMenuItem(_returnToMain, new Vector2(60, 545), Color.White);

            instructionPanels = new Texture2D[instructionPanelCount];
            instructionPanels[0] = Content.Load<Texture2D>("Textures/Menus/instruction1");
            instructionPanels[1] = Content.Load<Texture2D>("Textures/Menus/instruction2");
            instructionPanels[2] = Content.Load<Texture2D>("Textures/Menus/instruction3");
            instructionPanels[3] = Content.Load<Texture2D>("Textures/Menus/instruction4");

            // Offset 10 px right of the main menu position; the other menus use the same base
            // position with their own offsets.
            optionsMenu = new MMenu(new Vector2(menuPosition.X + 10, menuPosition.Y), background, pointer, Fonts[2], Fonts[3]);
            optionsMenu.Visible = false;
            inOptions = false;
            optionsMenu.MenuItemPaddingCoefficient = .1f;
            optionsMenu.AbsolutePadding = false;
            optionsMenu.NormalColor = normalColor;
            optionsMenu.SelectedColor = selectedColor;
            optionsMenu.AddMenuItem(_selectSpriteColor);
            optionsMenu.AddMenuItem(_soundOptions);
            optionsMenu.AddMenuItem(_musicOptions);
            optionsMenu.AddMenuItem(_returnToMain, new Vector2(60, 500), Color.White);

            // The colour list is shifted 60 px right of the main menu position, with Reset and
            // Save at fixed positions under it.
            colorOptionsMenu = new MMenu(new Vector2(menuPosition.X + 60, menuPosition.Y), background, pointer, Fonts[1], Fonts[2]);
            colorOptionsMenu.Visible = false;
            inColorOptions = false;
            colorOptionsMenu.MenuItemPaddingCoefficient = .1f;
            colorOptionsMenu.AbsolutePadding = false;
            colorOptionsMenu.NormalColor = normalColor;
            colorOptionsMenu.SelectedColor = selectedColor;
            colorOptionsMenu.AddMenuItem(_brown);
            colorOptionsMenu.AddMenuItem(_red);
            colorOptionsMenu.AddMenuItem(_orange);
            colorOptionsMenu.AddMenuItem(_yellow);
            colorOptionsMenu.AddMenuItem(_green);
            colorOptionsMenu.AddMenuItem(_blue);
            colorOptionsMenu.AddMenuItem(_purple);
            colorOptionsMenu.AddMenuItem(_reset, new Vector2(70, 550), Color.White);
            colorOptionsMenu.AddMenuItem(_save, new Vector2(325, 550), Color.White);

            // Same order as the colour menu items and as the index switch in Draw: 0 brown, 1 red,
            // 2 orange, 3 yellow, 4 green, 5 blue, 6 purple.
            spriteChoices[0] = Content.Load<Texture2D>("Textures/squirrel");
            spriteChoices[1] = Content.Load<Texture2D>("Textures/squirrel_red");
            spriteChoices[2] = Content.Load<Texture2D>("Textures/squirrel_orange");
            spriteChoices[3] = Content.Load<Texture2D>("Textures/squirrel_yellow");
            spriteChoices[4] = Content.Load<Texture2D>("Textures/squirrel_green");
            spriteChoices[5] = Content.Load<Texture2D>("Textures/squirrel_blue");
            spriteChoices[6] = Content.Load<Texture2D>("Textures/squirrel_purple");

            // The sound and music submenus get no background of their own. Draw paints a patch of
            // the options background behind them, so their text does not sit on top of the options
            // list.
            soundOptionsMenu = new MMenu(new Vector2(menuPosition.X + 330, menuPosition.Y + 50), null, pointer, Fonts[1], Fonts[2]);
            soundOptionsMenu.Visible = false;
            inSoundOptions = false;
            soundOptionsMenu.MenuItemPaddingCoefficient = .1f;
            soundOptionsMenu.AbsolutePadding = false;
            soundOptionsMenu.NormalColor = normalColor;
            soundOptionsMenu.SelectedColor = selectedColor;
            soundOptionsMenu.AddMenuItem(_on);
            soundOptionsMenu.AddMenuItem(_off);

            musicOptionsMenu = new MMenu(new Vector2(menuPosition.X + 390, menuPosition.Y + 100), null, pointer, Fonts[1], Fonts[2]);
            musicOptionsMenu.Visible = false;
            inMusicOptions = false;
            musicOptionsMenu.MenuItemPaddingCoefficient = .1f;
            musicOptionsMenu.AbsolutePadding = false;
            musicOptionsMenu.NormalColor = normalColor;
            musicOptionsMenu.SelectedColor = selectedColor;
            musicOptionsMenu.AddMenuItem(_on);
            musicOptionsMenu.AddMenuItem(_off);

            // Built like the instructions menu, with Prev, Next and Return at the same fixed
            // positions.
            creditsMenu = new MMenu(menuPosition, background, pointer, Fonts[2], Fonts[3]);
            creditsMenu.Visible = false;
            inCredits = false;
            creditsMenu.NormalColor = normalColor;
            creditsMenu.SelectedColor = selectedColor;
            creditsMenu.AddMenuItem(_prev, new Vector2(70, 500), Color.White);
            creditsMenu.AddMenuItem(_next, new Vector2(325, 500), Color.White);
            creditsMenu.AddMenuItem(_returnToMain, new Vector2(60, 545), Color.White);

            creditsPanels = new Texture2D[creditsPanelCount];
            creditsPanels[0] = Content.Load<Texture2D>("Textures/Menus/credits1");
            creditsPanels[1] = Content.Load<Texture2D>("Textures/Menus/credits2");

            #endregion
            #endregion

            #endregion
        }
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        #endregion

        #region update and draw methods
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Read once per frame; every check below uses this one snapshot.
            KeyboardState kbState = Keyboard.GetState();

            // These combinations are checked on every frame, whatever screen is showing, and they
            // do not need a fresh press. Holding the keys simply keeps setting the same value.
            if (kbState.IsKeyDown(Keys.LeftControl) && kbState.IsKeyDown(Keys.LeftShift) && kbState.IsKeyDown(Keys.E))
            {
                enemiesOn = false;
            }
            else if (kbState.IsKeyDown(Keys.LeftControl) && kbState.IsKeyDown(Keys.LeftAlt) && kbState.IsKeyDown(Keys.E))
            {
                enemiesOn = true;
            }
            if (kbState.IsKeyDown(Keys.LeftControl) && kbState.IsKeyDown(Keys.LeftShift) && kbState.IsKeyDown(Keys.C))
            {
                clingOn = true;
            }
            else if (kbState.IsKeyDown(Keys.LeftControl) && kbState.IsKeyDown(Keys.LeftAlt) && kbState.IsKeyDown(Keys.C))
            {
                clingOn = false;
            }

            // M flips the music volume and the effects flag separately rather than setting both to
            // one value. If music was muted in Options while effects were on, pressing M unmutes
            // the music (0→1) and turns the effects off (true→false).
            if (kbState.IsKeyDown(Keys.M) && previousKeyboardState.IsKeyDown(Keys.M) == false)
            {
                MediaPlayer.Volume = MediaPlayer.Volume == 0 ? 1 : 0;
                playSoundEffects = !playSoundEffects;
            }
            if (kbState.IsKeyDown(Keys.P) && previousKeyboardState.IsKeyDown(Keys.P) == false)
                pause = !pause;
            //game state updates for checking what part of the game the user is in - main menu, level, instructions, etc.
            if (inMainMenu)
            {
                #region mainmenu update
                // While the main menu is up, each frame resets the panel counters and the level
                // number, so every visit to a sub-screen and every new game starts from the first
                // page and level 1.
                mainMenu.Visible = true;
                playerDead = false;
                currentInstructionPanel = 1;
                currentCreditsPanel = 1;
                currentLevel = INITIAL_LEVEL;
                
                
                // Only one direction is taken per frame; Down wins if both arrows go down
                // together.
                if (kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false)
                {
                    mainMenu.SelectNext();
                }
                else if (kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false)
                {
                    mainMenu.SelectPrev();
                }
                if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                {
                    // The menu is hidden before the selection is matched. The final else shows it
                    // again if no label matched.
                    mainMenu.Visible = false;
                    if (mainMenu.CurrentlySelectedItem == _playGame)
                    {

                        // Resets everything that belongs to one run. The timer comes from
                        // timers[currentLevel - 1], and currentLevel was set back to INITIAL_LEVEL
                        // above.
                        inMainMenu = false;
                        inCredits = false;
                        gameOverWin = false;
                        gameOverLose = false;
                        won = false;
                        pause = false;
                        totalScore = 0;
                        levelScore = 0;
                        timer = timers[currentLevel-1];
                        lives = START_LIVES;

                        // The song index equals the level number, because bgMusic[0] is kept for
                        // the menus.
                        MediaPlayer.Play(bgMusic[currentLevel]);
                        // Order matters: the cheat and enemy switches are handed to the Level
                        // before LoadContent builds enemies1, enemies2 and player1.
                        level = new Level(this, currentLevel);
                        level.setCheat(clingOn);
                        level.setEnemies(enemiesOn);
                        level.LoadContent(this, out enemies1, out enemies2, ref player1, "squirrel" + (spriteColor != "" ? "_" + spriteColor : ""));
                        levelActive = true;
                    }
                    else if (mainMenu.CurrentlySelectedItem == _instructions)
                    {
                        inInstructions = true;
                        inMainMenu = false;
                        inCredits = false;
                        inOptions = false;
                    }
                    else if (mainMenu.CurrentlySelectedItem ==  _options)
                    {
                        inOptions = true;
                        inMainMenu = false;
                        inInstructions = false;
                        inCredits = false;
                    }
                    else if (mainMenu.CurrentlySelectedItem == _credits)
                    {
                        inCredits = true;
                        inMainMenu = false;
                        inOptions = false;
                        inInstructions = false;
                    }
                    else if (mainMenu.CurrentlySelectedItem == _quit)
                    {
                        // Exit ends the game loop, but the rest of this Update call still runs.
                        this.Exit();
                        
                    }
                    else
                    {
                        mainMenu.Visible = true;
                    }

                }
                #endregion
            }
            else if (inInstructions)
            {
                #region instructions update
                // If the selected item is hidden (for example Prev on panel 1), the selection
                // moves forward, so Enter cannot fire an item the player cannot see. The check
                // uses the visibility set on the previous frame, because the switch below updates
                // it afterwards.
                if (instructionsMenu.MenuItemVisibility(instructionsMenu.CurrentlySelectedItem) == false)
                    instructionsMenu.SelectNext();
                instructionsMenu.Visible = true;
                playerDead = false;

                // Sets which arrows are visible: Prev is hidden on the first panel and Next on the
                // last, while panels 2 and 3 show both. The default case shows both for any
                // out-of-range value.
                switch (currentInstructionPanel)
                {
                    case 1:
                        if (instructionsMenu.MenuItemVisibility(_next) == false)
                            instructionsMenu.MenuItemVisibility(_next, true);
                        if (instructionsMenu.MenuItemVisibility(_prev))
                            instructionsMenu.MenuItemVisibility(_prev, false);
                        break;
                    case 2:
                    case 3:
                        if (instructionsMenu.MenuItemVisibility(_prev) == false)
                            instructionsMenu.MenuItemVisibility(_prev, true);
                        if (instructionsMenu.MenuItemVisibility(_next) == false)
                            instructionsMenu.MenuItemVisibility(_next, true);
                        break;
                    case 4:
                        if (instructionsMenu.MenuItemVisibility(_prev) == false)
                            instructionsMenu.MenuItemVisibility(_prev, true);
                        if (instructionsMenu.MenuItemVisibility(_next))
                            instructionsMenu.MenuItemVisibility(_next, false);
                        break;
                    default:
                        if (instructionsMenu.MenuItemVisibility(_prev) == false)
                            instructionsMenu.MenuItemVisibility(_prev, true);
                        if (instructionsMenu.MenuItemVisibility(_next) == false)
                            instructionsMenu.MenuItemVisibility(_next, true);
                        break;
                }

                if ((kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false) ||
                    (kbState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyDown(Keys.Right) == false))
                {
                    instructionsMenu.SelectNext();
                }
                else if ((kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false) ||
                    (kbState.IsKeyDown(Keys.Left) && previousKeyboardState.IsKeyDown(Keys.Left) == false))
                {
                    instructionsMenu.SelectPrev();
                }
                if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                {
                    instructionsMenu.Visible = false;
                    if (instructionsMenu.CurrentlySelectedItem == _prev)
                    {
                        // Wraps around: Prev from panel 1 would go to instructionPanelCount (4),
                        // and Next from panel 4 below goes back to 1.
                        currentInstructionPanel--;
                        if (currentInstructionPanel < 1)
                            currentInstructionPanel = instructionPanelCount;
                    }
                    else if (instructionsMenu.CurrentlySelectedItem == _next)
                    {
                        currentInstructionPanel++;
                        if (currentInstructionPanel > instructionPanelCount)
                            currentInstructionPanel = 1;
                    }
                    else if (instructionsMenu.CurrentlySelectedItem == _returnToMain)
                    {
                        // The selection is parked on Prev before leaving. On the next visit the
                        // hidden-item check above moves it to Next, because panel 1 hides Prev.
                        instructionsMenu.SetSelected(_prev);
                        inMainMenu = true;
                        inInstructions = false;
                        inCredits = false;
                        inOptions = false;
                    }
                    else
                        instructionsMenu.Visible = true;
                }
                #endregion
            }
            else if (inOptions)
            {
                #region options update
                // The options branch owns three sub-screens. While one of them is active, the
                // options list is hidden and only that submenu takes input.
                optionsMenu.Visible = true;
                playerDead = false;
                if(inColorOptions)
                {
                    #region color options update
                    // Hidden on every frame of the colour submenu, so the options list reappears
                    // only when Save sets it visible again.
                    optionsMenu.Visible = false;
                    colorOptionsMenu.Visible = true;
                    if (kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false ||
                    (kbState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyDown(Keys.Right) == false))
                    {
                        colorOptionsMenu.SelectNext();
                    }
                    else if (kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        (kbState.IsKeyDown(Keys.Left) && previousKeyboardState.IsKeyDown(Keys.Left) == false))
                    {
                        colorOptionsMenu.SelectPrev();
                    }
                    if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                    {
                        colorOptionsMenu.Visible = false;
                        // The colour is applied as soon as Enter is pressed, while the submenu
                        // stays open. Reset gives the same empty value as Brown, and only Save
                        // leaves. The new colour is used the next time a Level loads the player.
                        if (colorOptionsMenu.CurrentlySelectedItem == _brown)
                        {
                            spriteColor = "";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _red)
                        {
                            spriteColor = "red";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _orange)
                        {
                            spriteColor = "orange";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _yellow)
                        {
                            spriteColor = "yellow";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _green)
                        {
                            spriteColor = "green";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _blue)
                        {
                            spriteColor = "blue";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _purple)
                        {
                            spriteColor = "purple";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _reset)
                        {
                            spriteColor = "";
                        }
                        else if (colorOptionsMenu.CurrentlySelectedItem == _save)
                        {
                            inColorOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else
                            colorOptionsMenu.Visible = true;

                    }
                    #endregion
                }
                else if (inSoundOptions)
                {
                    #region sound effect options
                    optionsMenu.Visible = false;
                    soundOptionsMenu.Visible = true;
                    if (kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false ||
                    (kbState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyDown(Keys.Right) == false))
                    {
                        soundOptionsMenu.SelectNext();
                    }
                    else if (kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        (kbState.IsKeyDown(Keys.Left) && previousKeyboardState.IsKeyDown(Keys.Left) == false))
                    {
                        soundOptionsMenu.SelectPrev();
                    }
                    if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                    {
                        soundOptionsMenu.Visible = false;
                        // Choosing either entry sets the effects flag and ends the sound submenu;
                        // the next frame goes back to the options list handling.
                        if (soundOptionsMenu.CurrentlySelectedItem == _on)
                        {
                            playSoundEffects = true;
                            inSoundOptions = false;
                        }
                        else if (soundOptionsMenu.CurrentlySelectedItem == _off)
                        {
                            playSoundEffects = false;
                            inSoundOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else
                        {
                            soundOptionsMenu.Visible = true;
                        }
                    }
                    #endregion
                }
                else if (inMusicOptions)
                {
                    #region music options
                    optionsMenu.Visible = false;
                    musicOptionsMenu.Visible = true;
                    if (kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false ||
                    (kbState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyDown(Keys.Right) == false))
                    {
                        musicOptionsMenu.SelectNext();
                    }
                    else if (kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        (kbState.IsKeyDown(Keys.Left) && previousKeyboardState.IsKeyDown(Keys.Left) == false))
                    {
                        musicOptionsMenu.SelectPrev();
                    }
                    if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                    {
                        musicOptionsMenu.Visible = false;
                        // Music on or off is set directly on the MediaPlayer volume, which holds
                        // across songs, so it also applies to later level music.
                        if (musicOptionsMenu.CurrentlySelectedItem == _on)
                        {
                            MediaPlayer.Volume = 1;
                            inMusicOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else if (musicOptionsMenu.CurrentlySelectedItem == _off)
                        {
                            MediaPlayer.Volume = 0;
                            inMusicOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else
                        {
                            musicOptionsMenu.Visible = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    #region option menu item holder
                    if (kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false ||
                    (kbState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyDown(Keys.Right) == false))
                    {
                        optionsMenu.SelectNext();
                    }
                    else if (kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false ||
                        (kbState.IsKeyDown(Keys.Left) && previousKeyboardState.IsKeyDown(Keys.Left) == false))
                    {
                        optionsMenu.SelectPrev();
                    }
                    if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                    {
                        optionsMenu.Visible = false;
                        // Only the sub-screen flag is set here. The submenu's own branch above
                        // takes over from the next frame.
                        if (optionsMenu.CurrentlySelectedItem == _selectSpriteColor)
                        {
                            inColorOptions = true;
                        }
                        else if (optionsMenu.CurrentlySelectedItem == _soundOptions)
                        {
                            inSoundOptions = true;
                        }
                        else if (optionsMenu.CurrentlySelectedItem == _musicOptions)
                        {
                            inMusicOptions = true;
                        }
                        else if (optionsMenu.CurrentlySelectedItem == _returnToMain)
                        {
                            // Leaving options advances the options selection once before control
                            // goes back to the main menu.
                            optionsMenu.Visible = false;
                            optionsMenu.SelectNext();
                            inMainMenu = true;
                            inInstructions = false;
                            inCredits = false;
                            inOptions = false;
                        }
                        else
                            optionsMenu.Visible = true;
                    }
                    #endregion
                }
                #endregion
            }
            else if (inCredits)
            {
                #region credits
                // Works like the instructions screen but with two panels: panel 1 hides Prev and
                // panel 2 hides Next.
                creditsMenu.Visible = true;
                playerDead = false;

                if (creditsMenu.MenuItemVisibility(creditsMenu.CurrentlySelectedItem) == false)
                    creditsMenu.SelectNext();

                switch (currentCreditsPanel)
                {
                    case 1:
                        if (creditsMenu.MenuItemVisibility(_next) == false)
                            creditsMenu.MenuItemVisibility(_next, true);
                        if (creditsMenu.MenuItemVisibility(_prev))
                            creditsMenu.MenuItemVisibility(_prev, false);
                        break;
                    case 2:
                        if (creditsMenu.MenuItemVisibility(_prev) == false)
                            creditsMenu.MenuItemVisibility(_prev, true);
                        if (creditsMenu.MenuItemVisibility(_next))
                            creditsMenu.MenuItemVisibility(_next, false);
                        break;
                    default:
                        if (creditsMenu.MenuItemVisibility(_prev) == false)
                            creditsMenu.MenuItemVisibility(_prev, true);
                        if (creditsMenu.MenuItemVisibility(_next) == false)
                            creditsMenu.MenuItemVisibility(_next, true);
                        break;
                }

                if ((kbState.IsKeyDown(Keys.Down) && previousKeyboardState.IsKeyDown(Keys.Down) == false) ||
                    (kbState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyDown(Keys.Right) == false))
                {
                    creditsMenu.SelectNext();
                }
                else if ((kbState.IsKeyDown(Keys.Up) && previousKeyboardState.IsKeyDown(Keys.Up) == false) ||
                    (kbState.IsKeyDown(Keys.Left) && previousKeyboardState.IsKeyDown(Keys.Left) == false))
                {
                    creditsMenu.SelectPrev();
                }
                if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                {
                    creditsMenu.Visible = false;
                    if (creditsMenu.CurrentlySelectedItem == _prev)
                    {
                        // Wraps in the same way as the instructions panels, between 1 and
                        // creditsPanelCount (2).
                        currentCreditsPanel--;
                        if (currentCreditsPanel < 1)
                            currentCreditsPanel = creditsPanelCount;
                    }
                    else if (creditsMenu.CurrentlySelectedItem == _next)
                    {
                        currentCreditsPanel++;
                        if (currentCreditsPanel > creditsPanelCount)
                            currentCreditsPanel = 1;
                    }
                    else if (creditsMenu.CurrentlySelectedItem == _returnToMain)
                    {
                        creditsMenu.SetSelected(_prev);
                        inMainMenu = true;
                        inInstructions = false;
                        inCredits = false;
                        inOptions = false;
                    }
                    else
                        instructionsMenu.Visible = true;
                }
                #endregion
            }
            else if ((gameOverWin || gameOverLose) && kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
            {
                inMainMenu = true;
                inCredits = false;
                inOptions = false;
                pause = false;
                MediaPlayer.Play(bgMusic[0]);
                gameOverLose = false;
                gameOverWin = false;
                won = false;
                level.Dispose();
                levelActive = false;
                currentLevel = INITIAL_LEVEL;
            }
            else if (won && kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
            {
                won = false;
                level.Dispose();
                levelActive = false;
                totalScore = totalScore + ((int)timer * 10); //10 pts per second bonus
                totalScore = totalScore + levelScore;
                levelScore = 0;
                // After the last level no new Level is built; gameOverWin makes the next Draw show
                // the final score screen.
                if (currentLevel >= MAX_LEVEL)
                {
                    gameOverWin = true;
                }
                else
                {
                    // The pre-increment means the new Level, its music and its timer
                    // (timers[currentLevel - 1]) all use the next level number.
                    level = new Level(this, ++currentLevel);
                    level.setCheat(clingOn);
                    level.setEnemies(enemiesOn);
                    MediaPlayer.Play(bgMusic[currentLevel]);
                    level.LoadContent(this, out enemies1, out enemies2, ref player1, "squirrel" + (spriteColor != "" ? "_" + spriteColor : ""));
                    levelActive = true;
                    timer = timers[currentLevel-1];
                }
                
            }
            else if (player1.Dead == false && pause == false && won == false)
            {
                // Escape goes back to the menu. The rest of this branch still runs in the same
                // frame, and so does the levelActive block further down, because levelActive is
                // cleared here.
                if (kbState.IsKeyDown(Keys.Escape) && previousKeyboardState.IsKeyDown(Keys.Escape) == false)
                {
                    MediaPlayer.Play(bgMusic[0]);
                    level.Dispose();
                    inMainMenu = true;
                    levelActive = false;
                }
                if (kbState.IsKeyDown(Keys.Right) == true)
                {
                    // The view scrolls right once the player is 400 px or more from the camera's
                    // left edge. Example: player X 1000 and camera X 600 give 400, so the camera
                    // and the player both move 6 and the player stays at screen X 400.
                    if (player1.Level_position.X - (level.CameraPosition.X) >= (CLIENT_WIDTH >> 1))
                    {
                        level.MoveCamera(SHIFT);
                    }
                    player1.Move_Right(SHIFT);
                }
                if (kbState.IsKeyDown(Keys.Left) == true)
                {
                    // The view scrolls left once the player's screen X is 200 px or less.
                    // Move_Left also receives the camera X after the scroll.
                    if (player1.Level_position.X - (level.CameraPosition.X) <= (CLIENT_WIDTH >> 2))
                    {
                        level.MoveCamera(-SHIFT);
                    }
                    player1.Move_Left(SHIFT, level.CameraPosition.X);
                }
                if (kbState.IsKeyDown(Keys.Space) && (previousKeyboardState.IsKeyDown(Keys.Space) == false))
                {
                    // Jump returns whether a jump actually started; the sound plays only in that
                    // case, so pressing Space in mid-air stays silent.
                    if (player1.Jump())
                        if(playSoundEffects)
                            soundEffects[(int)soundEffectNames["jump"]].Play();
                }
            }
            else if (player1.Dead == true && pause == false)
            {
                if (playerDead == false)
                {
                    if(playSoundEffects)
                        soundEffects[(int)soundEffectNames["die"]].Play();
                    playerDead = true;
                }
                // Zero lives is checked before Enter, so with no lives left a death always ends
                // the game. The game-over branch higher up handles every frame after this.
                if (lives == 0 && won==false)
                {
                    gameOverLose = true;
                }
                else if (kbState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyDown(Keys.Enter) == false)
                {
                    // Retry rebuilds the current level from scratch in the same order as a new
                    // game, then clears the attempt's score, restores that level's time limit and
                    // spends one life.
                    level.Dispose();
                    if(playSoundEffects)
                        soundEffects[(int)soundEffectNames["redo"]].Play();
                    level = new Level(this, currentLevel);
                    level.setCheat(clingOn);
                    level.setEnemies(enemiesOn);
                    level.LoadContent(this, out enemies1, out enemies2, ref player1, "squirrel" + (spriteColor != "" ? "_" + spriteColor : ""));
                    playerDead = false;
                    levelScore = 0;
                    timer = timers[currentLevel-1];
                    lives--;
                }
                else if (kbState.IsKeyDown(Keys.Escape) && previousKeyboardState.IsKeyDown(Keys.Escape) == false)
                {
                    level.Dispose();
                    levelActive = false; 
                    inMainMenu = true;
                    MediaPlayer.Play(bgMusic[0]);

                }
            }
            // last, update the previous keyboard state at the end of the update method
            previousKeyboardState = kbState;
            // World updates run after input handling and are skipped in menus. They also keep
            // running while the player is dead, so enemies still move behind the death overlay
            // unless the game is paused.
            if (levelActive)
            {
                #region update enemies if not paused
                if (pause == false)
                {
                    //update enemies
                    foreach (Enemy1 enemy in enemies1)
                    {
                        // The loop stops at the first null slot; see the enemies1 field.
                        if (enemy == null)
                            break;
                        enemy.Update(gameTime, graphics);
                        // Already-dead enemies are skipped, so each enemy scores once. An Enemy1
                        // hit is worth 100 points and an Enemy2 hit 200. Dead is a method on
                        // Enemy1 and a property on Enemy2.
                        if (enemy.Dead() == false && player1.Enemy_Collision(enemy.BoundingRectangle))
                        {
                            enemy.TakeHit();
                            if(playSoundEffects)
                                soundEffects[(int)soundEffectNames["kill"]].Play();
                            levelScore += 100;
                        }
                    }

                    foreach (Enemy2 enemy in enemies2)
                    {
                        if (enemy == null)
                            break;
                        enemy.Update(gameTime);
                        if (enemy.Dead == false && player1.Enemy_Collision(enemy.BoundingRectangle))
                        {
                            enemy.TakeHit();
                            if(playSoundEffects)
                                soundEffects[(int)soundEffectNames["kill"]].Play();
                            levelScore += 200;
                        }
                    }
                    // The player is updated after the enemies, so this frame's collisions are
                    // tested against the player's position from before this update.
                    player1.Update(level.CameraPosition);

                    //keep the player's position on the screen a little above center vertically
                    if (player1.Level_position.Y < (level.CameraPosition.Y + 150))
                    {
                        level.MoveCameraVertically(-10);
                    }
                    else if (player1.Level_position.Y > (level.CameraPosition.Y + 450))
                    {
                        level.MoveCameraVertically(5);
                    }
                }
                // base.Update is reached only while a level is active; on the menu screens it is
                // not called.
                base.Update(gameTime);
                #endregion

                #region update player finish, timer, graphics, etc.
                // Finish is checked every frame, including while paused. Once won is set, the won
                // branch above waits for Enter.
                if (player1.Finish(level.FinishLine))
                {
                    won = true;
                }
                // Counts down by the frame time in seconds and stops once the timer is no longer
                // positive. The last step can go slightly below zero: 0.01 minus a 16.7 ms frame
                // gives about -0.0067, which truncates to 0 for the HUD and the bonus. In this
                // class, reaching zero only stops the countdown.
                if (won == false && player1.Dead == false && timer > 0 && pause == false)
                {
                   timer -= (float)(gameTime.ElapsedGameTime.TotalMilliseconds / 1000);
                }
                #endregion
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Only the level branch below clears the back buffer; the menu branches draw straight
            // over what is there.
            base.Draw(gameTime);

            // Uses the same flag order as Update, so the screen drawn always matches the branch
            // that handled input.
            if (inMainMenu)
            {
                spriteBatch.Begin();
                mainMenu.Draw(spriteBatch);
                spriteBatch.End();
            }
            // Draws the credits
            else if (inCredits)
            {
                spriteBatch.Begin();
                creditsMenu.Draw(spriteBatch);
                // The screen title is drawn 10 px left of and 30 px above the menu position.
                spriteBatch.DrawString(Fonts[2], _credits,
                        new Vector2(creditsMenu.MenuPosition.X - 10, creditsMenu.MenuPosition.Y - 30), Color.Black);
                // Draws the 1-based panel at a fixed position; an unexpected value falls back to
                // the first panel.
                switch (currentCreditsPanel)
                {
                    case 1:
                        spriteBatch.Draw(creditsPanels[0], new Vector2(60, 276), Color.White);
                        break;
                    case 2:
                        spriteBatch.Draw(creditsPanels[1], new Vector2(60, 276), Color.White);
                        break;
                    default:
                        spriteBatch.Draw(creditsPanels[0], new Vector2(60, 276), Color.White);
                        break;
                }
                spriteBatch.End();
            }
            // Draws the instructions
            else if (inInstructions)
            {
                spriteBatch.Begin();
                instructionsMenu.Draw(spriteBatch);
                spriteBatch.DrawString(Fonts[2], _instructions,
                        new Vector2(instructionsMenu.MenuPosition.X - 10, instructionsMenu.MenuPosition.Y - 30), Color.Black);
                switch (currentInstructionPanel)
                {
                    case 1:
                        spriteBatch.Draw(instructionPanels[0], new Vector2(100, 276), Color.White);
                        break;
                    case 2:
                        spriteBatch.Draw(instructionPanels[1], new Vector2(100, 276), Color.White);
                        break;
                    case 3:
                        spriteBatch.Draw(instructionPanels[2], new Vector2(100, 276), Color.White);
                        break;
                    case 4:
                        spriteBatch.Draw(instructionPanels[3], new Vector2(100, 276), Color.White);
                        break;
                    default:
                        spriteBatch.Draw(instructionPanels[0], new Vector2(100, 276), Color.White);
                        break;
                }
                spriteBatch.End();
            }
            // draw the options menu and submenu
            else if (inOptions)
            {
                spriteBatch.Begin();
                optionsMenu.Draw(spriteBatch);
                if (inColorOptions)
                {
                    colorOptionsMenu.Draw(spriteBatch);
                    int spritechoicesindex = 0;
                    // Maps the stored colour to a preview index. The default brown is stored as
                    // "", which lands in the default case, index 0.
                    switch (spriteColor)
                    {
                        case "brown":
                            spritechoicesindex = 0;
                            break;
                        case "red":
                            spritechoicesindex = 1;
                            break;
                        case "orange":
                            spritechoicesindex = 2;
                            break;
                        case "yellow":
                            spritechoicesindex = 3;
                            break;
                        case "green":
                            spritechoicesindex = 4;
                            break;
                        case "blue":
                            spritechoicesindex = 5;
                            break;
                        case "purple":
                            spritechoicesindex = 6;
                            break;
                        default:
                            spritechoicesindex = 0;
                            break;
                    }
                    // Draws the top-left 40x40 part of the preview texture in a 40x40 box. With
                    // the main menu at (100, 250) that box sits at (340, 350), just left of the
                    // "Currently" label.
                    spriteBatch.Draw(spriteChoices[spritechoicesindex],
                        new Rectangle((int)(mainMenu.MenuPosition.X + 240), (int)(mainMenu.MenuPosition.Y + 100), 40, 40),
                        new Rectangle(0, 0, 40, 40), Color.White);
                    spriteBatch.DrawString(Fonts[1], "Currently",
                        new Vector2(mainMenu.MenuPosition.X + 290, mainMenu.MenuPosition.Y + 96), Color.Black);
                    // The stored colour is capitalised for display; "" is shown as "Brown" and
                    // "red" as "Red".
                    spriteBatch.DrawString(Fonts[1],
                        (spriteColor == "" ? "brown" : spriteColor).Substring(0, 1).ToUpper() + (spriteColor == "" ? "brown" : spriteColor).Substring(1),
                        new Vector2(mainMenu.MenuPosition.X + 290, mainMenu.MenuPosition.Y + 120), Color.Black);
                }
                else if (inSoundOptions)
                {
                    //draw a colored rectangle around the sound options menu so that it can be read easily
                    spriteBatch.Draw(optionsMenu.BGImage,
                        new Rectangle((int)(soundOptionsMenu.MenuPosition.X), (int)(soundOptionsMenu.MenuPosition.Y) - 1,
                        100, 100),
                        new Rectangle((int)(soundOptionsMenu.MenuPosition.X), (int)(soundOptionsMenu.MenuPosition.Y),
                        100, 100), Color.White);
                    // The patch under the submenu uses the same rectangle as source and
                    // destination, shifted up 1 px. For the sound menu at (430, 300) it copies
                    // background pixels (430, 300, 100, 100) to about the same spot, which covers
                    // any options text beneath before the submenu draws on top.
                    soundOptionsMenu.Draw(spriteBatch);
                }
                else if (inMusicOptions)
                {
                    //draw a colored rectangle around the music options menu so that it can be read easily
                    spriteBatch.Draw(optionsMenu.BGImage,
                        new Rectangle((int)(musicOptionsMenu.MenuPosition.X), (int)(musicOptionsMenu.MenuPosition.Y) - 1,
                        100, 100),
                        new Rectangle((int)(musicOptionsMenu.MenuPosition.X), (int)(musicOptionsMenu.MenuPosition.Y),
                        100, 100), Color.White);
                    musicOptionsMenu.Draw(spriteBatch);
                }
                spriteBatch.End();
            }
            // draw level or menu screens
            else
            {
                // The level branch clears to a solid colour first, because levels and end screens
                // do not cover the whole screen with a background.
                GraphicsDevice.Clear(Color.CornflowerBlue);

                spriteBatch.Begin();

                if (gameOverWin)
                {
                    // Text is centred horizontally by moving it left by half its measured width
                    // from x = 400. A 300 px wide string starts at x = 250.
                    spriteBatch.DrawString(Fonts[2], "You win the game!", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[2].MeasureString("You win the game!").X / 2), 230), Color.White);
                    spriteBatch.DrawString(Fonts[1], "Total Score: " + totalScore, new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Total Score: " + totalScore).X / 2), 280), Color.White);
                    spriteBatch.DrawString(Fonts[1], "Press Enter to return to the menu.", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Press Enter to return to the menu.").X / 2), 330), Color.White);
                }
                else if (gameOverLose)
                {
                    spriteBatch.DrawString(Fonts[2], "Game Over", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[2].MeasureString("Game Over").X / 2), 260), Color.White);
                    spriteBatch.DrawString(Fonts[1], "Press Enter to return to the menu.", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Press Enter to return to the menu.").X / 2), 300), Color.White);
                }
                else
                {
                    // Draw order sets stacking: level first, then player, then live enemies, then
                    // the HUD and overlays, so text always ends up on top.
                    level.Draw(spriteBatch);
                    player1.Draw(spriteBatch, level.CameraPosition);
                    foreach (Enemy1 enemy in enemies1)
                    {
                        if (enemy == null)
                            break;
                        if (!enemy.Dead())
                            enemy.Draw(spriteBatch, level.CameraPosition);
                    }
                    foreach (Enemy2 enemy in enemies2)
                    {
                        if (enemy == null)
                            break;
                        if (!enemy.Dead)
                            enemy.Draw(spriteBatch, level.CameraPosition);
                    }
                    spriteBatch.DrawString(Fonts[1], "Lives: " + lives, new Vector2(10, 10), Color.White);
                    // Shows the run total plus the points of the current attempt, matching what a
                    // finished level would add before its time bonus.
                    spriteBatch.DrawString(Fonts[1], "Score: " + (totalScore + levelScore), new Vector2(10, 40), Color.White);
                    // Truncated the same way as the bonus, so the number shown is the number of
                    // seconds that will be paid out.
                    spriteBatch.DrawString(Fonts[1], "Time: " + (int)timer, new Vector2(680, 10), Color.White);
                    if (pause)
                    {
                        spriteBatch.DrawString(Fonts[2], "Paused", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[2].MeasureString("Paused").X / 2), 280), Color.White);
                    }
                    if (player1.Dead)
                    {
                        spriteBatch.DrawString(Fonts[2], "You have died.", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[2].MeasureString("You have died.").X / 2), 280), Color.White);
                        spriteBatch.DrawString(Fonts[1], "Press Enter to try again.", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Press Enter to try again.").X / 2), 350), Color.White);
                        spriteBatch.DrawString(Fonts[1], "Press ESC to return to the menu.", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Press ESC to return to the menu.").X / 2), 400), Color.White);
                    }
                    if (won)
                    {
                        spriteBatch.DrawString(Fonts[2], "You have won!", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[2].MeasureString("You have won!").X / 2), 200), Color.White);
                        // Uses the same formula as the award in Update, (int)timer * 10. The timer
                        // is frozen once won is set, so the figure shown here is the one added on
                        // Enter.
                        spriteBatch.DrawString(Fonts[1], "Time Bonus = " + ((int)timer * 10), new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Time Bonus = " + ((int)timer * 10)).X / 2), 250), Color.White);
                        spriteBatch.DrawString(Fonts[1], "Press Enter to go on.", new Vector2((CLIENT_WIDTH >> 1) - (int)(Fonts[1].MeasureString("Press Enter to go on.").X / 2), 350), Color.White);
                    }
                }
                spriteBatch.End();
            }
        }
        #endregion
    }
}
