/*
 * Runs a menu-driven side-scrolling platformer on Microsoft.Xna.Framework by loading fonts, music,
 * sound effects and menu textures once and then switching screens with a set of boolean flags.
 * Update walks one if/else-if chain each frame, in this order: main menu, instructions, options
 * and its sub-menus, credits, game over, level won, live play, then player death. Keys act only on
 * the frame they go down, found by comparing against previousKeyboardState. A level is built by
 * constructing a Level, calling setCheat, then LoadContent, which fills the enemy arrays and the
 * player; it is disposed on leaving. Draw follows the same flags to choose what to render.
 */
namespace SuperScooter
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using System.Collections;
    using Microsoft.Xna.Framework.Media;
    #endregion
    
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Owns the back buffer; LoadContent runs before Initialize applies the 800x600 size.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// The level being played; it is replaced whenever a level starts, is won or is retried,
        /// and is disposed before the menu is shown again.
        /// </summary>
        Level level;
        /// <summary>
        /// Filled by Level.LoadContent through an out parameter; every loop over it stops at the
        /// first null entry, so live enemies must sit at the front.
        /// </summary>
        Enemy1[] enemies1;
        Enemy2[] enemies2;
        /// <summary>
        /// Passed by ref to Level.LoadContent, which may replace it on each level load; the
        /// gameplay branches of Update and Draw read it without a null check.
        /// </summary>
        player player1;

        //Constants
        public const int SHIFT = 6;
        /// <summary>
        /// Screen size in pixels; the horizontal camera thresholds of 200 and 400 in Update and the
        /// HUD positions in Draw are laid out for this width.
        /// </summary>
        public const int CLIENT_WIDTH = 800;
        public const int CLIENT_HEIGHT = 600;
        /// <summary>
        /// Levels run from INITIAL_LEVEL to MAX_LEVEL, and bgMusic holds MAX_LEVEL + 1 songs so
        /// that slot 0 can serve as the menu track.
        /// </summary>
        public const int MAX_LEVEL = 4;
        /// <summary>
        /// Seconds per level; on a win each whole second left is worth 10 points, so 37.8 seconds
        /// left earns 370.
        /// </summary>
        public const float TIME_LIMIT = 100.0f;
        /// <summary>
        /// With 4 lives a player gets five attempts, because a retry is only refused once lives has
        /// reached 0.
        /// </summary>
        public const int START_LIVES = 4;
        /// <summary>
        /// Must equal the seven colour items in colorOptionsMenu and the seven textures loaded into
        /// spriteChoices.
        /// </summary>
        public const int SPRITE_CHOICE_COUNT = 7;
        /// <summary>
        /// Restored whenever the main menu is shown, so every new game starts here.
        /// </summary>
        public const int INITIAL_LEVEL = 1;


        #region Menus
        #region MainMenu
        /// <summary>
        /// Menu labels double as item identities: Update compares CurrentlySelectedItem against
        /// these fields, so editing a label's text changes which branch it selects.
        /// </summary>
        private string _playGame = "Play Game";
        private string _instructions = "Instructions";
        private string _options = "Options";
        private string _credits = "Credits";
        private string _quit = "Quit";
        private string _blank = "";
        MMenu mainMenu;
        #endregion
        #region InstructionsMenu
        /// <summary>
        /// These three labels are shared by the instructions and credits menus, and _returnToMain
        /// also by the options menu.
        /// </summary>
        private string _next = "Next";
        private string _prev = "Prev";
        private string _returnToMain = "Return to Main Menu";
        MMenu instructionsMenu;
        Texture2D[] instructionPanels;
        /// <summary>
        /// Panels are numbered from 1, and panel n is drawn from instructionPanels[n - 1].
        /// </summary>
        int instructionPanelCount = 4;
        /// <summary>
        /// Set back to 1 every frame the main menu is active.
        /// </summary>
        int currentInstructionPanel = 1;
        #endregion
        #region OptionsMenu
        /// <summary>
        /// Labels for the top-level options menu, each opening a sub-menu in Update.
        /// </summary>
        private string _selectSpriteColor = "Select Sprite Color";
        private string _soundOptions = "Sound Effects";
        private string _musicOptions = "Background Music";
        /// <summary>
        /// Shared by the sound and music sub-menus as their two choices.
        /// </summary>
        private string _on = "On";
        private string _off = "Off";
        MMenu optionsMenu;
        MMenu soundOptionsMenu;
        MMenu musicOptionsMenu;
        #region ColorOptionsMenu
        /// <summary>
        /// Indexed 0 to 6 in the same order as the colour items, and indexed in Draw to preview the
        /// current choice.
        /// </summary>
        private Texture2D[] spriteChoices = new Texture2D[SPRITE_CHOICE_COUNT];
        /// <summary>
        /// An empty string means the default texture "squirrel"; any other value is appended as
        /// "squirrel_" plus the value when a level loads.
        /// </summary>
        private string spriteColor = "";
        private string _brown = "Brown";
        private string _red = "Red";
        private string _orange = "Orange";
        private string _yellow = "Yellow";
        private string _green = "Green";
        private string _blue = "Blue";
        private string _purple = "Purple";
        /// <summary>
        /// Reset clears spriteColor just as Brown does; only Save leaves the colour menu.
        /// </summary>
        private string _reset = "Reset";
        private string _save = "Save";
        MMenu colorOptionsMenu;
        #endregion
        #endregion
        #region CreditsMenu
        /// <summary>
        /// Two credit panels, numbered from 1 like the instruction panels.
        /// </summary>
        private int creditsPanelCount = 2;
        private int currentCreditsPanel = 1;
        MMenu creditsMenu;
        Texture2D[] creditsPanels;
        #endregion
        #endregion
        #region Level Properties
        /// <summary>
        /// Screen flags checked in this order by Update; the first one set wins, so stale lower
        /// flags do nothing while a higher one is true.
        /// </summary>
        bool inMainMenu = true;
        bool inInstructions = false;
        bool inCredits = false;
        bool inOptions = false;
        bool inColorOptions = false;
        bool inSoundOptions = false;
        bool inMusicOptions = false;
        /// <summary>
        /// Toggled by P on any screen; starting a new game clears it.
        /// </summary>
        bool pause = false;
        /// <summary>
        /// Set when the player reaches the finish line; freezes controls and the timer until Enter
        /// loads the next level.
        /// </summary>
        bool won = false;
        bool gameOverWin = false;
        bool gameOverLose = false;
        /// <summary>
        /// Gates enemy, player and camera simulation and the timer at the end of Update; cleared
        /// whenever the level is disposed.
        /// </summary>
        bool levelActive = false;
        /// <summary>
        /// Read only when a Level is created and handed over through setCheat, so a toggle applies
        /// from the next level load.
        /// </summary>
        public bool cheatOn = false; // Freeze enemies
        /// <summary>
        /// Latch so the death sound plays once per death rather than every frame the player stays
        /// dead.
        /// </summary>
        bool playerDead = false;
        /// <summary>
        /// Switched by the M key and by the Sound Effects sub-menu; every effect playback checks
        /// it.
        /// </summary>
        bool playSoundEffects = true;
        int currentLevel = INITIAL_LEVEL;
        /// <summary>
        /// Points banked from finished levels; levelScore holds points earned in the current
        /// attempt and is dropped on a retry.
        /// </summary>
        int totalScore = 0;
        int levelScore = 0;
        /// <summary>
        /// Seconds left in the current level, reset to TIME_LIMIT whenever a level is loaded.
        /// </summary>
        float timer = TIME_LIMIT;
        int lives = START_LIVES;
        /// <summary>
        /// Slot 0 is the menu track and slots 1 to MAX_LEVEL match level numbers.
        /// </summary>
        Song[] bgMusic = new Song[MAX_LEVEL + 1];
        SoundEffect[] soundEffects;
        /// <summary>
        /// Maps an effect name to its index in soundEffects; values are stored boxed and cast back
        /// to int at each lookup.
        /// </summary>
        Hashtable soundEffectNames = new Hashtable();
        /// <summary>
        /// Only slots 0 to 7 are loaded in LoadContent; the rest stay null.
        /// </summary>
        private SpriteFont[] Fonts = new SpriteFont[20];
        /// <summary>
        /// Before the first assignment every key reads as up, so a key held at startup registers as
        /// a fresh press on the first frame.
        /// </summary>
        KeyboardState previousKeyboardState; //keep track of pressed keys
        #endregion

        public Game1()
        {
            // The manager must be created in the constructor so the framework can build the
            // graphics device before Initialize.
            graphics = new GraphicsDeviceManager(this);
            // Every Content.Load path below is resolved relative to this folder.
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
            // The base call also runs LoadContent, so all content is loaded before the window is
            // resized below.
            base.Initialize();
            //Set the window size
            graphics.PreferredBackBufferWidth = CLIENT_WIDTH;
            graphics.PreferredBackBufferHeight = CLIENT_HEIGHT;
            // Without ApplyChanges the preferred size set above would not take effect until a
            // later device reset.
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

            #region Set Fonts
            // Font slots are fixed: Update and Draw pick fonts by index, so reordering these loads
            // changes which menus use which font.
            Fonts[0] = Content.Load<SpriteFont>("Fonts/defaultFont");
            Fonts[1] = Content.Load<SpriteFont>("Fonts/happy18");
            Fonts[2] = Content.Load<SpriteFont>("Fonts/happy30");
            Fonts[3] = Content.Load<SpriteFont>("Fonts/happy36");
            Fonts[4] = Content.Load<SpriteFont>("Fonts/happy48");
            Fonts[5] = Content.Load<SpriteFont>("Fonts/happy60");
            Fonts[6] = Content.Load<SpriteFont>("Fonts/happy72");
            Fonts[7] = Content.Load<SpriteFont>("Fonts/cambria18");
            #endregion
            #region Load background music
            // Slot 0 is the menu music; the loop fills slot i with "Sound/level" + i, for example
            // slot 3 with "Sound/level3".
            bgMusic[0] = Content.Load<Song>("Sound/BackMusic2");
            for (int i = INITIAL_LEVEL; i <= MAX_LEVEL; i++)
            {
                bgMusic[i] = Content.Load<Song>("Sound/level" + i);
            }
            // Every Play call in this class is guarded this way, so music silenced with M or Music
            // Off stays silent across screen changes.
            if (MediaPlayer.State != MediaState.Paused)
                MediaPlayer.Play(bgMusic[0]);
            // Each song loops until another Play call replaces it.
            MediaPlayer.IsRepeating = true;
            #endregion

            #region Load sound effects
            // Four slots, one for each name registered below.
            soundEffects = new SoundEffect[4];
            soundEffectNames["jump"] = 0;
            // The name is registered first so the cast lookup on the same line finds index 0.
            soundEffects[(int)soundEffectNames["jump"]] = Content.Load<SoundEffect>("Sound/Jump");

            soundEffectNames["kill"] = 1;
            soundEffects[(int)soundEffectNames["kill"]] = Content.Load<SoundEffect>("Sound/Kill");

            soundEffectNames["die"] = 2;
            soundEffects[(int)soundEffectNames["die"]] = Content.Load<SoundEffect>("Sound/Die");

            soundEffectNames["redo"] = 3;
            // The "redo" effect plays when a dead player retries the level.
            soundEffects[(int)soundEffectNames["redo"]] = Content.Load<SoundEffect>("Sound/Scratch");
            #endregion

            #region Main Menu
            // Background and cursor textures are shared by every menu built below.
            Texture2D mainMenuBg = Content.Load<Texture2D>("Textures/mainMenuBG");
            Texture2D cursorTexture = Content.Load<Texture2D>("Textures/acorn");
            Vector2 menuPosition = new Vector2(100.0f, 250.0f);
            // Unselected menu text colour, given as RGB 117, 87, 58, while the selected item is
            // drawn white.
            Color normalColor = new Color(117, 87, 58);
            Color selectedColor = Color.White;

            // The main menu is anchored at (100, 250); the other menus are placed relative to this
            // same position.
            mainMenu = new MMenu(menuPosition, mainMenuBg, cursorTexture, Fonts[3], Fonts[4]);
            // A relative padding coefficient of 0.1 is used rather than a fixed pixel gap, since
            // AbsolutePadding is false.
            mainMenu.MenuItemPaddingCoefficient = 0.1f;
            mainMenu.AbsolutePadding = false;
            mainMenu.NormalColor = normalColor;
            mainMenu.SelectedColor = selectedColor;
            // Items are added in display order, and SelectNext and SelectPrev move through them in
            // that order.
            mainMenu.AddMenuItem(_playGame);
            mainMenu.AddMenuItem(_instructions);
            mainMenu.AddMenuItem(_options);
            mainMenu.AddMenuItem(_credits);
            mainMenu.AddMenuItem(_quit);
            mainMenu.Visible = true;
            // The game opens on the main menu.
            inMainMenu = true;
            #endregion

            #region Instructions Menu
            // Uses smaller fonts than the main menu, and each item gets its own screen position
            // instead of the stacked layout.
            instructionsMenu = new MMenu(menuPosition, mainMenuBg, cursorTexture, Fonts[2], Fonts[3]);
            instructionsMenu.Visible = false;
            inInstructions = false;
            instructionsMenu.NormalColor = normalColor;
            instructionsMenu.SelectedColor = selectedColor;
            // Prev and Next share a row at y 500, with Return to Main Menu below them at y 545.
            instructionsMenu.AddMenuItem(_prev, new Vector2(70.0f, 500.0f), Color.White);
            instructionsMenu.AddMenuItem(_next, new Vector2(325.0f, 500.0f), Color.White);
            instructionsMenu.AddMenuItem(_returnToMain, new Vector2(60.0f, 545.0f), Color.White);
            // Panel textures are stored in order so that currentInstructionPanel - 1 indexes them.
            instructionPanels = new Texture2D[instructionPanelCount];
            instructionPanels[0] = Content.Load<Texture2D>("Textures/Menus/instruction1");
            instructionPanels[1] = Content.Load<Texture2D>("Textures/Menus/instruction2");
            instructionPanels[2] = Content.Load<Texture2D>("Textures/Menus/instruction3");
            instructionPanels[3] = Content.Load<Texture2D>("Textures/Menus/instruction4");
            #endregion

            #region Options Menu
            // Placed 10 pixels to the right of the main menu.
            optionsMenu = new MMenu(new Vector2(menuPosition.X + 10, menuPosition.Y), mainMenuBg, cursorTexture, Fonts[2], Fonts[3]);
            optionsMenu.Visible = false;
            inOptions = false;
            optionsMenu.MenuItemPaddingCoefficient = 0.1f;
            optionsMenu.AbsolutePadding = false;
            optionsMenu.NormalColor = normalColor;
            optionsMenu.SelectedColor = selectedColor;
            optionsMenu.AddMenuItem(_selectSpriteColor);
            optionsMenu.AddMenuItem(_soundOptions);
            optionsMenu.AddMenuItem(_musicOptions);
            // Return to Main Menu is pinned to y 500 while the other three items stack from the
            // menu position.
            optionsMenu.AddMenuItem(_returnToMain, new Vector2(60.0f, 500.0f), Color.White);
            #region Color Options Menu
            // The colour menu sits 60 pixels right of the main menu and uses the smallest fonts,
            // since it lists nine items.
            colorOptionsMenu = new MMenu(new Vector2(menuPosition.X + 60, menuPosition.Y), mainMenuBg, cursorTexture, Fonts[1], Fonts[2]);
            colorOptionsMenu.Visible = false;
            inColorOptions = false;
            colorOptionsMenu.MenuItemPaddingCoefficient = 0.1f;
            colorOptionsMenu.AbsolutePadding = false;
            colorOptionsMenu.NormalColor = normalColor;
            colorOptionsMenu.SelectedColor = selectedColor;
            // This order must match spriteChoices and the index switch in Draw: Brown 0, Red 1,
            // Orange 2, Yellow 3, Green 4, Blue 5, Purple 6.
            colorOptionsMenu.AddMenuItem(_brown);
            colorOptionsMenu.AddMenuItem(_red);
            colorOptionsMenu.AddMenuItem(_orange);
            colorOptionsMenu.AddMenuItem(_yellow);
            colorOptionsMenu.AddMenuItem(_green);
            colorOptionsMenu.AddMenuItem(_blue);
            colorOptionsMenu.AddMenuItem(_purple);
            // Reset and Save share a row at y 550 below the colour list.
            colorOptionsMenu.AddMenuItem(_reset, new Vector2(70.0f, 550.0f), Color.White);
            colorOptionsMenu.AddMenuItem(_save, new Vector2(325.0f, 550.0f), Color.White);
            // Load the sprite choices for the color options menu
            spriteChoices[0] = Content.Load<Texture2D>("Textures/squirrel");
            // Textures follow the "squirrel_" + colour pattern that Update uses to build the level
            // sprite name.
            spriteChoices[1] = Content.Load<Texture2D>("Textures/squirrel_red");
            spriteChoices[2] = Content.Load<Texture2D>("Textures/squirrel_orange");
            spriteChoices[3] = Content.Load<Texture2D>("Textures/squirrel_yellow");
            spriteChoices[4] = Content.Load<Texture2D>("Textures/squirrel_green");
            spriteChoices[5] = Content.Load<Texture2D>("Textures/squirrel_blue");
            spriteChoices[6] = Content.Load<Texture2D>("Textures/squirrel_purple");
            #endregion
            #region Sound Options Menu
            // Built with no background of its own at (430, 300) so it overlays the options screen;
            // Draw repaints a 100x100 patch of the options background beneath it first.
            soundOptionsMenu = new MMenu(new Vector2(menuPosition.X + 330, menuPosition.Y + 50), null, cursorTexture, Fonts[1], Fonts[2]);
            soundOptionsMenu.Visible = false;
            inSoundOptions = false;
            soundOptionsMenu.MenuItemPaddingCoefficient = 0.1f;
            soundOptionsMenu.AbsolutePadding = false;
            soundOptionsMenu.NormalColor = normalColor;
            soundOptionsMenu.SelectedColor = selectedColor;
            soundOptionsMenu.AddMenuItem(_on);
            soundOptionsMenu.AddMenuItem(_off);
            #endregion
            #region Music Options Menu
            // Sits at (490, 350), 50 pixels lower and 60 further right than the sound sub-menu,
            // with the same On/Off items.
            musicOptionsMenu = new MMenu(new Vector2(menuPosition.X + 390, menuPosition.Y + 100), null, cursorTexture, Fonts[1], Fonts[2]);
            musicOptionsMenu.Visible = false;
            inMusicOptions = false;
            musicOptionsMenu.MenuItemPaddingCoefficient = 0.1f;
            musicOptionsMenu.AbsolutePadding = false;
            musicOptionsMenu.NormalColor = normalColor;
            musicOptionsMenu.SelectedColor = selectedColor;
            musicOptionsMenu.AddMenuItem(_on);
            musicOptionsMenu.AddMenuItem(_off);
            #endregion
            #endregion

            #region Credits Menu
            // Same layout as the instructions menu: Prev and Next at y 500 and Return to Main Menu
            // at y 545.
            creditsMenu = new MMenu(menuPosition, mainMenuBg, cursorTexture, Fonts[2], Fonts[3]);
            creditsMenu.Visible = false;
            inCredits = false;
            creditsMenu.NormalColor = normalColor;
            creditsMenu.SelectedColor = selectedColor;
            creditsMenu.AddMenuItem(_prev, new Vector2(70.0f, 500.0f), Color.White);
            creditsMenu.AddMenuItem(_next, new Vector2(325.0f, 500.0f), Color.White);
            creditsMenu.AddMenuItem(_returnToMain, new Vector2(60.0f, 545.0f), Color.White);
            // Panel textures are stored in order so that currentCreditsPanel - 1 indexes them.
            creditsPanels = new Texture2D[creditsPanelCount];
            creditsPanels[0] = Content.Load<Texture2D>("Textures/Menus/credits1");
            creditsPanels[1] = Content.Load<Texture2D>("Textures/Menus/credits2");
            #endregion
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Read once per frame; every edge check below compares against previousKeyboardState,
            // which is updated only after all screen handling.
            KeyboardState keyboard = Keyboard.GetState();
            #region General For All Levels
            //Sets CheatOn mode (Freeze/Unfreeze Enemies)
            if (keyboard.IsKeyDown(Keys.LeftControl) && keyboard.IsKeyDown(Keys.LeftShift) && keyboard.IsKeyDown(Keys.C))
            {
                // This key chord is level-triggered, not edge-triggered, so holding it sets the
                // flag on every frame.
                cheatOn = true;
            }
            else if (keyboard.IsKeyDown(Keys.LeftControl) && keyboard.IsKeyDown(Keys.LeftAlt) && keyboard.IsKeyDown(Keys.C))
            {
                cheatOn = false;
            }
            
            //Mute Audio
            if (keyboard.IsKeyDown(Keys.M) && !previousKeyboardState.IsKeyDown(Keys.M))
            {
                // M toggles the music between paused and playing and flips playSoundEffects, but
                // the two changes do not depend on each other's current state.
                if (MediaPlayer.State == MediaState.Playing)
                    MediaPlayer.Pause();
                else
                    MediaPlayer.Resume();
                playSoundEffects = !playSoundEffects;
            }

            //Pause Game
            if (keyboard.IsKeyDown(Keys.P) && !previousKeyboardState.IsKeyDown(Keys.P))
                pause = !pause;
            #endregion
            #region Menus
            #region Main Menu
            // Only one branch of this chain runs per frame, and the menu flags are checked before
            // any gameplay state.
            if (inMainMenu)
            {
                // These resets run on every frame spent in the main menu, so leaving and
                // re-entering any screen starts it from its first panel and first level.
                mainMenu.Visible = true;
                playerDead = false;
                currentInstructionPanel = 1;
                currentCreditsPanel = 1;
                currentLevel = INITIAL_LEVEL;
                // The else-if means that pressing Down and Up on the same frame only moves down.
                if (keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down))
                {
                    mainMenu.SelectNext();
                }
                else if (keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up))
                {
                    mainMenu.SelectPrev();
                }
                if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                {
                    // The menu is hidden before branching; the final else shows it again when the
                    // selection matched none of the labels.
                    mainMenu.Visible = false;
                    // Selection is decided by string equality with the label fields.
                    if (mainMenu.CurrentlySelectedItem == _playGame)
                    {
                        inMainMenu = false;
                        inCredits = false;
                        gameOverWin = false;
                        gameOverLose = false;
                        won = false;
                        pause = false;

                        // A new game clears both scores and restores the timer and the starting
                        // lives.
                        totalScore = 0;
                        levelScore = 0;
                        timer = TIME_LIMIT;
                        lives = START_LIVES;

                        // bgMusic[currentLevel] is the track for level 1 here, because the main
                        // menu branch has just set currentLevel to INITIAL_LEVEL.
                        if (MediaPlayer.State != MediaState.Paused)
                            MediaPlayer.Play(bgMusic[currentLevel]);

                        // Levels are always built in this sequence: construct, pass the cheat
                        // flag, then LoadContent, which fills enemies1, enemies2 and player1.
                        level = new Level(this, currentLevel);
                        level.setCheat(cheatOn);
                        // The sprite name is built from spriteColor, for example "blue" becomes
                        // "squirrel_blue" and an empty string stays "squirrel".
                        level.LoadContent(this, out enemies1, out enemies2, ref player1, "squirrel" + ((spriteColor != "") ? ("_" + spriteColor) : ""));
                        // From here the simulation block at the end of Update runs each frame.
                        levelActive = true;
                    }
                    else if (mainMenu.CurrentlySelectedItem == _instructions)
                    {
                        inInstructions = true;
                        inMainMenu = false;
                        inCredits = false;
                        inOptions = false;
                    }
                    else if (mainMenu.CurrentlySelectedItem == _options)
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
                        Exit();
                    }
                    else
                    {
                        mainMenu.Visible = true;
                    }
                }
            }
            #endregion
            #region Instructions Menu
            else if (inInstructions)
            {
                // Uses the visibility left from the previous frame: if the cursor sits on an item
                // that was hidden, it is moved on before input is read.
                if (!instructionsMenu.MenuItemVisibility(instructionsMenu.CurrentlySelectedItem))
                    instructionsMenu.SelectNext();
                instructionsMenu.Visible = true;
                playerDead = false;
                // Panel 1 hides Prev, panel 4 hides Next, and panels 2 and 3 show both; each call
                // is made only when the visibility actually has to change.
                switch (currentInstructionPanel)
                {
                    case 1:
                        if (!instructionsMenu.MenuItemVisibility(_next))
                            instructionsMenu.MenuItemVisibility(_next, true);
                        if (instructionsMenu.MenuItemVisibility(_prev))
                            instructionsMenu.MenuItemVisibility(_prev, false);
                        break;
                    case 2:
                    case 3:
                        if (!instructionsMenu.MenuItemVisibility(_prev))
                            instructionsMenu.MenuItemVisibility(_prev, true);
                        if (!instructionsMenu.MenuItemVisibility(_next))
                            instructionsMenu.MenuItemVisibility(_next, true);
                        break;
                    case 4:
                        if (!instructionsMenu.MenuItemVisibility(_prev))
                            instructionsMenu.MenuItemVisibility(_prev, true);
                        if (instructionsMenu.MenuItemVisibility(_next))
                            instructionsMenu.MenuItemVisibility(_next, false);
                        break;
                    default:
                        if (!instructionsMenu.MenuItemVisibility(_prev))
                            instructionsMenu.MenuItemVisibility(_prev, true);
                        if (!instructionsMenu.MenuItemVisibility(_next))
                            instructionsMenu.MenuItemVisibility(_next, true);
                        break;
                }
                // Right and Left work as Down and Up here because Prev and Next sit side by side.
                if ((keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down)) || (keyboard.IsKeyDown(Keys.Right) && !previousKeyboardState.IsKeyDown(Keys.Right)))
                {
                    instructionsMenu.SelectNext();
                }
                else if ((keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) || (keyboard.IsKeyDown(Keys.Left) && !previousKeyboardState.IsKeyDown(Keys.Left)))
                {
                    instructionsMenu.SelectPrev();
                }
                if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                {
                    instructionsMenu.Visible = false;
                    if (instructionsMenu.CurrentlySelectedItem == _prev)
                    {
                        // Going back from panel 1 wraps to instructionPanelCount, and going
                        // forward from panel 4 wraps to 1.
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
                        // The cursor is parked on Prev before leaving; on the next visit panel 1
                        // hides Prev and the check at the top of this branch moves the cursor off
                        // it.
                        instructionsMenu.SetSelected(_prev);
                        inMainMenu = true;
                        inInstructions = false;
                        inCredits = false;
                        inOptions = false;
                    }
                    else
                        instructionsMenu.Visible = true;
                }

            }
            #endregion
            #region Options Menu
            else if (inOptions)
            {
                // Shown every frame here; the sub-menu branches below hide it again while they are
                // open, which also brings it back once a sub-menu closes.
                optionsMenu.Visible = true;
                playerDead = false;
                // Sub-menu flags are checked before top-level navigation, so only the open
                // sub-menu reacts to keys.
                if (inColorOptions)
                {
                    optionsMenu.Visible = false;
                    colorOptionsMenu.Visible = true;

                    if ((keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down)) || (keyboard.IsKeyDown(Keys.Right) && !previousKeyboardState.IsKeyDown(Keys.Right)))
                    {
                        colorOptionsMenu.SelectNext();
                    }
                    else if ((keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) || (keyboard.IsKeyDown(Keys.Left) && !previousKeyboardState.IsKeyDown(Keys.Left)))
                    {
                        colorOptionsMenu.SelectPrev();
                    }
                    if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                    {
                        colorOptionsMenu.Visible = false;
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
                            // Save only closes the sub-menu, because spriteColor has already been
                            // stored by the colour choices.
                            inColorOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else
                            colorOptionsMenu.Visible = true;
                    }
                }
                else if (inSoundOptions)
                {
                    optionsMenu.Visible = false;
                    soundOptionsMenu.Visible = true;

                    if ((keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down)) || (keyboard.IsKeyDown(Keys.Right) && !previousKeyboardState.IsKeyDown(Keys.Right)))
                    {
                        soundOptionsMenu.SelectNext();
                    }
                    else if ((keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) || (keyboard.IsKeyDown(Keys.Left) && !previousKeyboardState.IsKeyDown(Keys.Left)))
                    {
                        soundOptionsMenu.SelectPrev();
                    }
                    if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                    {
                        soundOptionsMenu.Visible = false;
                        // Both choices set playSoundEffects and close the sub-menu; the options
                        // menu shows again on the next frame through the line at the top of this
                        // branch.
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
                }
                else if (inMusicOptions)
                {
                    optionsMenu.Visible = false;
                    musicOptionsMenu.Visible = true;

                    if ((keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down)) || (keyboard.IsKeyDown(Keys.Right) && !previousKeyboardState.IsKeyDown(Keys.Right)))
                    {
                        musicOptionsMenu.SelectNext();
                    }
                    else if ((keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) || (keyboard.IsKeyDown(Keys.Left) && !previousKeyboardState.IsKeyDown(Keys.Left)))
                    {
                        musicOptionsMenu.SelectPrev();
                    }
                    if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                    {
                        musicOptionsMenu.Visible = false;
                        // On resumes and Off pauses the shared MediaPlayer, and while paused the
                        // guarded Play calls elsewhere are skipped.
                        if (musicOptionsMenu.CurrentlySelectedItem == _on)
                        {
                            MediaPlayer.Resume();
                            inMusicOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else if (musicOptionsMenu.CurrentlySelectedItem == _off)
                        {
                            MediaPlayer.Pause();
                            inMusicOptions = false;
                            optionsMenu.Visible = true;
                        }
                        else
                        {
                            musicOptionsMenu.Visible = true;
                        }
                    }
                }
                else
                {
                    // Top-level options navigation runs only when no sub-menu flag is set.
                    if ((keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down)) || (keyboard.IsKeyDown(Keys.Right) && !previousKeyboardState.IsKeyDown(Keys.Right)))
                    {
                        optionsMenu.SelectNext();
                    }
                    else if ((keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) || (keyboard.IsKeyDown(Keys.Left) && !previousKeyboardState.IsKeyDown(Keys.Left)))
                    {
                        optionsMenu.SelectPrev();
                    }
                    if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                    {
                        optionsMenu.Visible = false;
                        // Choosing an item only sets a sub-menu flag, and that sub-menu starts
                        // handling input on the next frame.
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
                            optionsMenu.Visible = false;
                            // The cursor moves one step on from Return to Main Menu before the
                            // options screen closes.
                            optionsMenu.SelectNext();
                            inMainMenu = true;
                            inInstructions = false;
                            inCredits = false;
                            inOptions = false;
                        }
                        else
                            optionsMenu.Visible = true;
                    }
                }
            }
            #endregion
            #region Credits Menu
            else if (inCredits)
            {
                // Works like the instructions branch, with two panels instead of four.
                creditsMenu.Visible = true;
                playerDead = false;
                if (!creditsMenu.MenuItemVisibility(creditsMenu.CurrentlySelectedItem))
                    creditsMenu.SelectNext();
                // Panel 1 hides Prev and panel 2 hides Next, so with two panels only one arrow
                // shows at a time.
                switch (currentCreditsPanel)
                {
                    case 1:
                        if (!creditsMenu.MenuItemVisibility(_next))
                            creditsMenu.MenuItemVisibility(_next, true);
                        if (creditsMenu.MenuItemVisibility(_prev))
                            creditsMenu.MenuItemVisibility(_prev, false);
                        break;
                    case 2:
                        if (!creditsMenu.MenuItemVisibility(_prev))
                            creditsMenu.MenuItemVisibility(_prev, true);
                        if (creditsMenu.MenuItemVisibility(_next))
                            creditsMenu.MenuItemVisibility(_next, false);
                        break;
                    default:
                        if (!creditsMenu.MenuItemVisibility(_prev))
                            creditsMenu.MenuItemVisibility(_prev, true);
                        if (!creditsMenu.MenuItemVisibility(_next))
                            creditsMenu.MenuItemVisibility(_next, true);
                        break;
                }
                if ((keyboard.IsKeyDown(Keys.Down) && !previousKeyboardState.IsKeyDown(Keys.Down)) || (keyboard.IsKeyDown(Keys.Right) && !previousKeyboardState.IsKeyDown(Keys.Right)))
                {
                    creditsMenu.SelectNext();
                }
                else if ((keyboard.IsKeyDown(Keys.Up) && !previousKeyboardState.IsKeyDown(Keys.Up)) || (keyboard.IsKeyDown(Keys.Left) && !previousKeyboardState.IsKeyDown(Keys.Left)))
                {
                    creditsMenu.SelectPrev();
                }
                if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                {
                    creditsMenu.Visible = false;
                    // Prev and Next wrap between panels 1 and 2 in the same way as the instruction
                    // panels.
                    if (creditsMenu.CurrentlySelectedItem == _prev)
                    {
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
                        // The cursor is parked on Prev so the next visit starts like the first
                        // one.
                        creditsMenu.SetSelected(_prev);
                        inMainMenu = true;
                        inInstructions = false;
                        inCredits = false;
                        inOptions = false;
                    }
                    else
                        instructionsMenu.Visible = true;
                }
            }
            #endregion
            #endregion
            else if ((gameOverWin || gameOverLose) && keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
            {
                inMainMenu = true;
                inCredits = false;
                inOptions = false;
                pause = false;
                if (MediaPlayer.State != MediaState.Paused)
                    MediaPlayer.Play(bgMusic[0]);
                gameOverLose = false;
                gameOverWin = false;
                won = false;
                // The finished level is only disposed here, so the game over screen can show
                // first.
                level.Dispose();
                levelActive = false;
                currentLevel = INITIAL_LEVEL;
            }
            #region Win Level
            else if (won && keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
            {
                // The win is consumed here, and the level is disposed before the next one is
                // built.
                won = false;
                level.Dispose();
                levelActive = false;
                // The cast applies before multiplying, so 37.8 seconds left gives 37 * 10 = 370
                // points; the level's kill points are then banked.
                totalScore += (int)timer * 10;
                totalScore += levelScore;
                levelScore = 0;
                
                // Beating the last level ends the game without building another one.
                if (currentLevel >= MAX_LEVEL)
                {
                    gameOverWin = true;
                }
                else
                {
                    // currentLevel is incremented before construction, so winning level 1 builds
                    // level 2 and plays bgMusic[2].
                    level = new Level(this, ++currentLevel);
                    level.setCheat(cheatOn);
                    if (MediaPlayer.State != MediaState.Paused)
                        MediaPlayer.Play(bgMusic[currentLevel]);
                    level.LoadContent(this, out enemies1, out enemies2, ref player1, "squirrel" + ((spriteColor != "") ? ("_" + spriteColor) : ""));
                    levelActive = true;
                    // Lives and totalScore carry over to the next level; only the timer restarts.
                    timer = TIME_LIMIT;
                }
            }
            #endregion
            #region Controls (Play/Pause/Die)
            else if (!player1.Dead && !pause && !won)
            {
                //player escape button
                if (keyboard.IsKeyDown(Keys.Escape) && !previousKeyboardState.IsKeyDown(Keys.Escape))
                {
                    // Escape returns to the menu track and disposes the level.
                    if (MediaPlayer.State != MediaState.Paused)
                        MediaPlayer.Play(bgMusic[0]);
                    level.Dispose();
                    inMainMenu = true;
                    levelActive = false;
                }
                //player walk and jump 
                if (keyboard.IsKeyDown(Keys.Right))
                {
                    // The player's screen x is the level x minus the camera x; once it reaches 400
                    // the camera scrolls with the player. For example, player 1000 and camera 600
                    // give 400, so the camera moves to 606 as the player moves to 1006.
                    if (player1.Level_position.X - level.CameraPosition.X >= 400)//player at 400 and camera start at 0
                    {
                        level.MoveCamera(SHIFT);
                    }

                    player1.Move_Right(SHIFT);
                }

                if (keyboard.IsKeyDown(Keys.Left))
                {
                    // Scrolling back starts when the player's screen x is 200 or less.
                    if (player1.Level_position.X - level.CameraPosition.X <= 200)
                    {
                        level.MoveCamera(-(SHIFT));
                    }

                    // Move_Left also receives the camera's x position.
                    player1.Move_Left(SHIFT, level.CameraPosition.X);
                }

                if (keyboard.IsKeyDown(Keys.Space) && !previousKeyboardState.IsKeyDown(Keys.Space))
                {

                    // Jump reports whether a jump started, and the sound plays only then.
                    if (player1.Jump() && playSoundEffects)//success to jump
                        soundEffects[(int)soundEffectNames["jump"]].Play();
                }
            }
            #region Player Death
            else if (player1.Dead && !pause)
            {
                // The latch plays the death sound once, on the first dead frame.
                if (!playerDead)
                {
                    if (playSoundEffects)
                        soundEffects[(int)soundEffectNames["die"]].Play();
                    playerDead = true;
                }
                // Retries are refused once lives is 0, so a player who starts with 4 lives gets
                // five attempts in all.
                if (lives == 0 && !won)
                {   //when player dead,display game over             
                    gameOverLose = true;
                }
                else if (keyboard.IsKeyDown(Keys.Enter) && !previousKeyboardState.IsKeyDown(Keys.Enter))
                {
                    // A retry rebuilds the current level from scratch in the same order as a new
                    // game.
                    level.Dispose();
                    if (playSoundEffects)
                        soundEffects[(int)soundEffectNames["redo"]].Play();
                    level = new Level(this, currentLevel);
                    level.setCheat(cheatOn);
                    level.LoadContent(this, out enemies1, out enemies2, ref player1, "squirrel" + ((spriteColor != "") ? ("_" + spriteColor) : ""));
                    playerDead = false;
                    // A retry drops only the points earned in this attempt; totalScore is kept.
                    levelScore = 0;
                    timer = TIME_LIMIT;
                    // The life is taken only when the player chooses to retry.
                    lives--;
                }
                else if (keyboard.IsKeyDown(Keys.Escape) && !previousKeyboardState.IsKeyDown(Keys.Escape))
                {
                    // Leaving from the death screen disposes the level and brings back the menu
                    // track.
                    level.Dispose();
                    levelActive = false;
                    inMainMenu = true;
                    if (MediaPlayer.State != MediaState.Paused)
                        MediaPlayer.Play(bgMusic[0]);
                }
            }
            #endregion
            #endregion
            //capture previous state for later comparison
            previousKeyboardState = keyboard;

            #region Update Level Conditions
            // Runs after the screen chain, and after previousKeyboardState is saved, so no key
            // handling happens below.
            if (levelActive)
            {
                // Pausing freezes enemies, the player and the camera, but the finish check below
                // still runs.
                if (!pause)
                {
                    foreach (Enemy1 enemy in enemies1)
                    {
                        // A null entry marks the end of the loaded enemies.
                        if (enemy == null)
                        {
                            break;
                        }
                        enemy.Update(gameTime, graphics);
                        // A collision with a living enemy counts as a kill: TakeHit is called, the
                        // kill sound plays and 100 points are added.
                        if (!enemy.Dead() && player1.Enemy_Collision(enemy.BoundingRectangle))//kill the enemy
                        {
                            enemy.TakeHit();
                            if (playSoundEffects)
                                soundEffects[(int)soundEffectNames["kill"]].Play();
                            levelScore += 100;
                        }
                    }
                    foreach (Enemy2 enemy in enemies2)
                    {
                        if (enemy == null)
                        {
                            break;
                        }
                        // Unlike Enemy1, Enemy2 updates without the graphics manager and exposes
                        // Dead as a property rather than a method.
                        enemy.Update(gameTime);
                        if (!enemy.Dead && player1.Enemy_Collision(enemy.BoundingRectangle))
                        {
                            enemy.TakeHit();
                            if (playSoundEffects)
                                soundEffects[(int)soundEffectNames["kill"]].Play();
                            // An Enemy2 kill is worth 200 points, twice an Enemy1 kill.
                            levelScore += 200;
                        }
                    }

                    // The player updates after the enemies, using the camera position as it stands
                    // after this frame's horizontal scroll.
                    player1.Update(level.CameraPosition);

                    // Move the camera vertically with the player
                    if (player1.Level_position.Y < level.CameraPosition.Y + 150)
                    {
                        level.MoveCameraVertically(-10);
                    }
                    else if (player1.Level_position.Y > level.CameraPosition.Y + 450)
                    {
                        level.MoveCameraVertically(5);
                    }
                }
                // The base update, which also updates any game components, runs only while a level
                // is active.
                base.Update(gameTime);
                #region Player Finish Conditions
                // Finishing sets won, which Update then waits on until Enter is pressed.
                if (player1.Finish(level.FinishLine))
                {
                    won = true;
                }
                // The timer stops on a win or a pause and once it reaches zero.
                if (!won && timer > 0.0f && !pause)
                {
                    // Subtracts the frame's elapsed seconds, about 0.0167 at 60 frames per second,
                    // so the last frame can leave the timer slightly below zero.
                    timer -= (float)(gameTime.ElapsedGameTime.TotalMilliseconds / 1000.0);
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The base draw runs first, so every sprite batch below draws on top of anything it
            // renders.
            base.Draw(gameTime);
            // Draw the main menu
            if (inMainMenu)
            {
                // Each menu screen opens and closes its own sprite batch.
                spriteBatch.Begin();
                mainMenu.Draw(spriteBatch);
                spriteBatch.End();
            }
            // Draw the credits menu
            else if (inCredits)
            {
                spriteBatch.Begin();
                creditsMenu.Draw(spriteBatch);
                // The screen title is drawn 10 pixels left of and 30 pixels above the menu's
                // position.
                spriteBatch.DrawString(Fonts[2], _credits, new Vector2(creditsMenu.MenuPosition.X - 10, creditsMenu.MenuPosition.Y - 30), Color.Black);
                // The panel drawn is currentCreditsPanel - 1, and any value outside 1 and 2 falls
                // back to the first panel.
                switch (currentCreditsPanel)
                {
                    case 1:
                        // Draw the first panel of credits
                        spriteBatch.Draw(creditsPanels[0], new Vector2(60, 276), Color.White);
                        break;
                    case 2:
                        // Draw the second panel of credits
                        spriteBatch.Draw(creditsPanels[1], new Vector2(60, 276), Color.White);
                        break;
                    default:
                        // Draw the first panel of credits
                        spriteBatch.Draw(creditsPanels[0], new Vector2(60, 276), Color.White);
                        break;
                }
                spriteBatch.End();

            }
            // Draw the instructions menu
            else if (inInstructions)
            {
                spriteBatch.Begin();
                instructionsMenu.Draw(spriteBatch);
                spriteBatch.DrawString(Fonts[2], _instructions, new Vector2(instructionsMenu.MenuPosition.X - 10, instructionsMenu.MenuPosition.Y - 30), Color.Black);
                // Panels 1 to 4 map to instructionPanels[0] to [3], and any other value shows the
                // first panel.
                switch (currentInstructionPanel)
                {
                    case 1:
                        // Draw the first panel of instructions
                        spriteBatch.Draw(instructionPanels[0], new Vector2(100, 276), Color.White);
                        break;
                    case 2:
                        // Draw the second panel of instructions
                        spriteBatch.Draw(instructionPanels[1], new Vector2(100, 276), Color.White);
                        break;
                    case 3:
                        // Draw the third panel of instructions
                        spriteBatch.Draw(instructionPanels[2], new Vector2(100, 276), Color.White);
                        break;
                    case 4:
                        // Draw the fourth panel of instructions
                        spriteBatch.Draw(instructionPanels[3], new Vector2(100, 276), Color.White);
                        break;
                    default:
                        // Draw the first panel of instructions
                        spriteBatch.Draw(instructionPanels[0], new Vector2(100, 276), Color.White);
                        break;
                }
                spriteBatch.End();
            }
            // Draw the options menu and its sub-menus
            else if (inOptions)
            {
                spriteBatch.Begin();
                optionsMenu.Draw(spriteBatch);
                // While a sub-menu is open, it is drawn after optionsMenu so it appears on top.
                if (inColorOptions)
                {
                    colorOptionsMenu.Draw(spriteBatch);
                    int spriteChoice = 0;
                    // Maps the stored colour to its spriteChoices index; an empty spriteColor
                    // falls to default and shows index 0.
                    switch (spriteColor)
                    {
                        case "brown":
                            spriteChoice = 0;
                            break;
                        case "red":
                            spriteChoice = 1;
                            break;
                        case "orange":
                            spriteChoice = 2;
                            break;
                        case "yellow":
                            spriteChoice = 3;
                            break;
                        case "green":
                            spriteChoice = 4;
                            break;
                        case "blue":
                            spriteChoice = 5;
                            break;
                        case "purple":
                            spriteChoice = 6;
                            break;
                        default:
                            spriteChoice = 0;
                            break;
                    }
                    // Draws the 40x40 region at the texture's top-left corner as a preview at
                    // (340, 350), taken from the main menu position plus (240, 100).
                    spriteBatch.Draw(spriteChoices[spriteChoice],
                        new Rectangle((int)(mainMenu.MenuPosition.X + 240), (int)(mainMenu.MenuPosition.Y + 100), 40, 40),
                        new Rectangle(0, 0, 40, 40), Color.White);
                    spriteBatch.DrawString(Fonts[1], "Currently", new Vector2(mainMenu.MenuPosition.X + 290, mainMenu.MenuPosition.Y + 96), Color.Black);
                    // An empty spriteColor is shown as "brown", and the first letter is
                    // capitalised, so "red" displays as "Red".
                    spriteBatch.DrawString(Fonts[1],
                        ((spriteColor == "") ? "brown" : spriteColor).Substring(0, 1).ToUpper() +
                        ((spriteColor == "") ? "brown" : spriteColor).Substring(1),
                        new Vector2(mainMenu.MenuPosition.X + 290, mainMenu.MenuPosition.Y + 120), Color.Black);
                }
                else if (inSoundOptions)
                {
                    // Copies the options background region at the sub-menu's screen coordinates,
                    // drawn one pixel higher, to cover what lies beneath before the sub-menu is
                    // drawn.
                    spriteBatch.Draw(optionsMenu.BGImage, new Rectangle((int)soundOptionsMenu.MenuPosition.X, (int)soundOptionsMenu.MenuPosition.Y - 1, 100, 100), new Rectangle((int)soundOptionsMenu.MenuPosition.X, (int)soundOptionsMenu.MenuPosition.Y, 100, 100), Color.White);
                    soundOptionsMenu.Draw(spriteBatch);
                }
                else if (inMusicOptions)
                {
                    // Same background patch as for the sound sub-menu, placed at the music
                    // sub-menu's position.
                    spriteBatch.Draw(optionsMenu.BGImage, new Rectangle((int)musicOptionsMenu.MenuPosition.X, (int)musicOptionsMenu.MenuPosition.Y - 1, 100, 100), new Rectangle((int)musicOptionsMenu.MenuPosition.X, (int)musicOptionsMenu.MenuPosition.Y, 100, 100), Color.White);
                    musicOptionsMenu.Draw(spriteBatch);
                }
                spriteBatch.End();
            }
            else
            {
                // Gameplay and the game over screens clear to a solid colour before drawing; the
                // menus rely on their background images.
                this.GraphicsDevice.Clear(Color.CornflowerBlue);

                spriteBatch.Begin();

                /* Win the game */
                if (gameOverWin)
                {
                    // Game over screens replace the level view entirely, so the level is not drawn
                    // while either flag is set.
                    spriteBatch.DrawString(Fonts[0], "You win the game!", new Vector2(230.0f, 230.0f), Color.White);
                    spriteBatch.DrawString(Fonts[0], "Total Score: " + totalScore, new Vector2(250.0f, 280.0f), Color.White);
                    spriteBatch.DrawString(Fonts[0], "Press Enter to return to the menu.", new Vector2(180.0f, 330.0f), Color.White);
                }
                /* Lose the game */
                else if (gameOverLose)
                {
                    spriteBatch.DrawString(Fonts[0], "Game Over", new Vector2(340.0f, 280.0f), Color.White);
                    spriteBatch.DrawString(Fonts[0], "Press Enter to return to the menu.", new Vector2(180.0f, 330.0f), Color.White);
                }
                /* Stuff in the action */
                else
                {
                    // Drawing order sets layering: level first, then the player, then enemies on
                    // top.
                    level.Draw(spriteBatch);
                    player1.Draw(spriteBatch, level.CameraPosition);

                    // Mirrors the update loop: it stops at the first null entry and skips dead
                    // enemies.
                    foreach (Enemy1 enemy in enemies1)
                    {
                        if (enemy == null)
                        {
                            break;
                        }
                        if (!enemy.Dead())
                            enemy.Draw(spriteBatch, level.CameraPosition);
                    }
                    foreach (Enemy2 enemy in enemies2)
                    {
                        if (enemy == null)
                        {
                            break;
                        }
                        if (!enemy.Dead)
                            enemy.Draw(spriteBatch, level.CameraPosition);

                    }
               //display lives        
                spriteBatch.DrawString(Fonts[0], "Lives: " + lives, new Vector2(10, 10), Color.White);
               //display score
                    spriteBatch.DrawString(Fonts[0], "Score: " + (totalScore + levelScore), new Vector2(10, 40), Color.White);
               // display time left
                    spriteBatch.DrawString(Fonts[0], "Time: " + (int)timer, new Vector2(700, 10), Color.White);

                    // The pause, death and win overlays are checked separately, so more than one
                    // can appear on the same frame.
                    if (pause)
                    {
                        spriteBatch.DrawString(Fonts[0], "Paused", new Vector2(370.0f, 280.0f), Color.White);
                    }
                    if (player1.Dead)
                    {
                        spriteBatch.DrawString(Fonts[0], "You have died.", new Vector2(350.0f, 280.0f), Color.White);
                        spriteBatch.DrawString(Fonts[0], "Press Enter to try again.", new Vector2(300.0f, 350.0f), Color.White);
                        spriteBatch.DrawString(Fonts[0], "Press ESC to return to the menu.", new Vector2(300.0f, 400.0f), Color.White);
                    }
                        /* Level Win Menu Draw */
                    if (won)
                    {
                        spriteBatch.DrawString(Fonts[0], "You have won!", new Vector2(350.0f, 200.0f), Color.White);
                        // Shows the same bonus that Update adds when Enter is pressed: the whole
                        // seconds left times 10.
                        spriteBatch.DrawString(Fonts[0], "Time Bonus = " + ((int)timer * 10), new Vector2(250.0f, 250.0f), Color.White);
                        spriteBatch.DrawString(Fonts[0], "Press Enter to go on.", new Vector2(300.0f, 350.0f), Color.White);
                        spriteBatch.DrawString(Fonts[0], "Press ESC to return to the menu.", new Vector2(300.0f, 400.0f), Color.White);
                    }
                }
                spriteBatch.End();
           }
        }
    }
}
