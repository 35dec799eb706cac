/*
 * Drives Game1's main menu and its pages through GameDriver, pressing keys as a player would, then
 * reads the game's private state fields and menus by reflection to check where it ended up. Each
 * key in a Press sequence is one frame held and one frame released, so the sequences depend on the
 * menu order the game builds. A trailing Keys.None only adds two frames with no real key held
 * before the state is read.
 */
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace SuperScooter.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MainMenuOpensInAnEightHundredBySixHundredWindow()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The GameDriver constructor has already run one frame, so the device and the menu
                // state exist at this point.
                Assert.Equal(800, driver.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(600, driver.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.True(driver.Get<bool>("inMainMenu"));
            }
        }

        [Fact]
        public void InstructionsPageThroughFourPanelsAndReturnToTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Down then Enter picks the second main-menu entry, which opens the instructions
                // on their first panel.
                driver.Press(Keys.Down, Keys.Enter, Keys.None);
                MMenu menu = driver.Get<MMenu>("instructionsMenu");
                Assert.True(driver.Get<bool>("inInstructions"));
                Assert.False(menu.MenuItemVisibility("Prev"));
                Assert.Equal("Next", menu.CurrentlySelectedItem);

                // Three Enters on Next go from panel 1 to panel 4; on the last panel Next is
                // hidden and Prev is shown.
                driver.Press(Keys.Enter, Keys.Enter, Keys.Enter);
                Assert.Equal(4, driver.Get<int>("currentInstructionPanel"));
                Assert.True(menu.MenuItemVisibility("Prev"));
                Assert.False(menu.MenuItemVisibility("Next"));

                // Up moves the selection to Prev, and Enter steps back to panel 3, which shows
                // Next again.
                driver.Press(Keys.Up, Keys.Enter);
                Assert.Equal(3, driver.Get<int>("currentInstructionPanel"));
                Assert.True(menu.MenuItemVisibility("Next"));

                // Two Downs from Prev pass Next and land on Return to Main Menu.
                driver.Press(Keys.Down, Keys.Down);
                Assert.Equal("Return to Main Menu", menu.CurrentlySelectedItem);
                driver.Press(Keys.Enter);
                Assert.True(driver.Get<bool>("inMainMenu"));
                Assert.False(driver.Get<bool>("inInstructions"));

                //hiding the last visible item leaves the selection where it is
                menu.MenuItemVisibility("Next", false);
                menu.MenuItemVisibility("Return to Main Menu", false);
                Assert.Equal("Prev", menu.CurrentlySelectedItem);
                // Hiding Prev leaves no visible item. The call runs on a background thread so
                // that, if it never returns, Join gives up after five seconds and the test fails
                // instead of hanging, and the thread does not keep the process alive.
                Thread hide = new Thread(() => menu.MenuItemVisibility("Prev", false)) { IsBackground = true };
                hide.Start();
                Assert.True(hide.Join(5000));
            }
        }

        [Fact]
        public void CreditsPageThroughTwoPanelsAndReturnToTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Three Downs reach the fourth main-menu entry, which opens the credits.
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.None);
                MMenu menu = driver.Get<MMenu>("creditsMenu");
                Assert.True(driver.Get<bool>("inCredits"));
                Assert.False(menu.MenuItemVisibility("Prev"));

                // One Next reaches panel 2, the last of two, so Prev shows and Next hides.
                driver.Press(Keys.Enter, Keys.None);
                Assert.Equal(2, driver.Get<int>("currentCreditsPanel"));
                Assert.True(menu.MenuItemVisibility("Prev"));
                Assert.False(menu.MenuItemVisibility("Next"));

                // A single Enter on the last panel returns to the main menu.
                driver.Press(Keys.Enter);
                Assert.True(driver.Get<bool>("inMainMenu"));
                Assert.False(driver.Get<bool>("inCredits"));
            }
        }

        [Fact]
        public void ChosenSpriteColorIsTheTextureThatPlayGameHandsToTheLevel()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Two Downs pick the third main-menu entry; the first Enter opens its options menu
                // and the second opens the colour choices.
                driver.Press(Keys.Down, Keys.Down, Keys.Enter, Keys.Enter, Keys.None);
                Assert.True(driver.Get<bool>("inColorOptions"));
                driver.Press(Keys.Down, Keys.Enter);
                Assert.Equal("red", driver.Get<string>("spriteColor"));

                //Save, Return to Main Menu, then Play Game
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.None);
                Assert.False(driver.Get<bool>("inColorOptions"));
                driver.Press(Keys.Up, Keys.Enter, Keys.None);
                Assert.True(driver.Get<bool>("inMainMenu"));
                // Two Ups from where the main-menu selection was left reach Play Game, which loads
                // the level with the chosen colour.
                driver.Press(Keys.Up, Keys.Up, Keys.Enter);

                // playerSprite is private, so reflection reads it from the player1 object. A
                // texture's Name is the asset name given to Content.Load, which is "Textures/"
                // plus the file name.
                Sprite sprite = GameDriver.Get<Sprite>(driver.Get<player>("player1"), "playerSprite");
                Assert.Equal("Textures/squirrel_red", sprite.SourceImage.Name);
            }
        }

        [Fact]
        public void SoundEffectsTurnOffAndOn()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The Down before the last Enter picks the sound page instead of the colour page.
                driver.Press(Keys.Down, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter, Keys.None);
                Assert.True(driver.Get<bool>("inSoundOptions"));
                // Choosing Off also leaves the sound page.
                driver.Press(Keys.Down, Keys.Enter, Keys.None);
                Assert.False(driver.Get<bool>("playSoundEffects"));
                Assert.False(driver.Get<bool>("inSoundOptions"));

                // Enter reopens the sound page, then Up and Enter pick On.
                driver.Press(Keys.Enter, Keys.Up, Keys.Enter, Keys.None);
                Assert.True(driver.Get<bool>("playSoundEffects"));
            }
        }

        [Fact]
        public void BackgroundMusicTurnsOffAndOn()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Keys.Down, Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Enter, Keys.None);
                Assert.True(driver.Get<bool>("inMusicOptions"));
                driver.Press(Keys.Down, Keys.Enter, Keys.None);
                // Off sets MonoGame's MediaPlayer volume to zero; On sets it back to 1.
                Assert.Equal(0f, MediaPlayer.Volume);

                driver.Press(Keys.Enter, Keys.Up, Keys.Enter, Keys.None);
                Assert.Equal(1f, MediaPlayer.Volume);
            }
        }

        [Fact]
        public void QuitExitsTheGame()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Keys.Up, Keys.Enter);
                // MonoGame's Game keeps a private Platform object whose _isExiting counter rises
                // once an exit is requested. Up from the first main-menu entry selects Quit.
                object platform = GameDriver.Get<object>(driver.Game, "Platform");
                Assert.True(GameDriver.Get<int>(platform, "_isExiting") > 0);
            }
        }
    }
}
