/*
 * Starts games from the main menu and plays them through GameDriver, holding keys for whole frames
 * and reading Game1's private fields by reflection. The checks cover levels, lives, scores,
 * timers, pausing, muting and the cheat keys. Most tests call UseLevels first, so the game loads
 * small layouts written to a temporary folder. UseLevels repeats the last layout for later levels,
 * so one layout serves all four. Tests that skip it use the shipped level files from the working
 * directory.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace SuperScooter.Tests
{
    //The play jobs of Game1, driven from its main menu as a player does
    public class PlayTests
    {
        [Fact]
        public void PlayGameLoadsLevelOneWithFourLivesAndItsTimerCountingDown()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Enter on the first main-menu entry starts level 1.
                driver.Press(Keys.Enter);
                Assert.True(driver.Get<bool>("levelActive"));
                Assert.Equal(1, driver.Get<int>("currentLevel"));
                Assert.Equal(4, driver.Get<int>("lives"));
                Assert.Equal(0, driver.Get<int>("totalScore") + driver.Get<int>("levelScore"));
                // Level 1 starts with 30 to 31 seconds, and ten more frames must lower the timer.
                Assert.InRange(driver.Get<float>("timer"), 30f, 31f);
                Assert.NotNull(driver.Get<Enemy1[]>("enemies1")[0]);
                Assert.NotNull(driver.Get<Enemy2[]>("enemies2")[0]);
                float timer = driver.Get<float>("timer");
                driver.Frames(10);
                Assert.True(driver.Get<float>("timer") < timer);

                // Escape during play returns to the main menu.
                driver.Press(Keys.Escape);
                Assert.True(driver.Get<bool>("inMainMenu"));
            }
        }

        [Fact]
        public void EachShippedLevelLoadsWithScooterAnAcornASnakeAndACrane()
        {
            using (GameDriver driver = new GameDriver())
            {
                for (int n = 1; n <= Game1.MAX_LEVEL; n++)
                {
                    // Each shipped level is built and loaded directly, without the menu, using the
                    // plain squirrel texture. The player comes back through the ref argument and
                    // the enemies through the out arrays.
                    Level level = new Level(driver.Game, n);
                    player scooter = null;
                    Enemy1[] snakes;
                    Enemy2[] cranes;
                    level.LoadContent(driver.Game, out snakes, out cranes, ref scooter, "squirrel");
                    Assert.NotNull(scooter);
                    Assert.NotNull(snakes[0]);
                    Assert.NotNull(cranes[0]);
                    // Every shipped level is 599 pixels high, which is fifteen times forty, less
                    // one.
                    Assert.Equal(15 * 40 - 1, level.LevelSize.Y);
                    // The acorn's point lies to the right of the starting position.
                    Assert.True(level.FinishLine.X > scooter.Level_position.X);
                    level.Dispose();
                }

                //a midground layout places the pictures 1 to 5
                driver.UseLevels("R.p.R\n+++++\n");
                // The path is relative because UseLevels switched the current directory; this
                // overwrites the one-cell midground file that UseLevels wrote.
                File.WriteAllText("Content/Levels/level1Midground.txt", "12345\n");
                Level own = new Level(driver.Game, 1);
                player ownScooter = null;
                Enemy1[] noSnakes;
                Enemy2[] noCranes;
                own.LoadContent(driver.Game, out noSnakes, out noCranes, ref ownScooter, "squirrel");
                // The fifth column of the first row gets picture 5, so midground is indexed
                // [column][row].
                Assert.Equal("midground5", GameDriver.Get<List<List<Tile>>>(own, "midground")[4][0].Avatar.Name);
            }
        }

        [Fact]
        public void EachAcornWinsItsLevelWithATimeBonusAndTheFourthWinsTheGame()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.UseLevels("R.pX.R\n++++++\n");
                driver.Press(Keys.Enter);
                int total = 0;
                // These are the upper bounds of each level's starting time, 31, 46, 61 and 61
                // seconds; each check allows a one-second window below its bound.
                float[] timers = { 31, 46, 61, 61 };
                for (int level = 1; level <= 4; level++)
                {
                    Assert.Equal(level, driver.Get<int>("currentLevel"));
                    Assert.InRange(driver.Get<float>("timer"), timers[level - 1] - 1, timers[level - 1]);
                    // Five frames holding Right carry Scooter onto the acorn.
                    driver.Frames(5, Keys.Right);
                    Assert.True(driver.Get<bool>("won"));
                    // The bonus is the remaining seconds, truncated, times ten: 28.7 seconds left
                    // gives 280. The cast binds before the multiplication.
                    total += (int)driver.Get<float>("timer") * 10;
                    driver.Press(Keys.Enter);
                    // Enter moves on and adds the bonus to totalScore; after the fourth level it
                    // shows the win screen instead of loading a fifth.
                    Assert.Equal(total, driver.Get<int>("totalScore"));
                }
                Assert.True(driver.Get<bool>("gameOverWin"));
                driver.Press(Keys.Enter);
                Assert.True(driver.Get<bool>("inMainMenu"));
            }
        }

        [Fact]
        public void EachDeathCostsALifeUntilTheGameIsOver()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.UseLevels("R.p.R\nR...R\n+bbb+\n");
                driver.Press(Keys.Enter);
                for (int lives = 4; lives > 0; lives--)
                {
                    // Twenty idle frames end with Scooter dead in this layout.
                    driver.Frames(20);
                    Assert.True(driver.Get<player>("player1").Dead);
                    Assert.False(driver.Get<bool>("gameOverLose"));
                    // Enter after a death reloads the level with one life fewer and a living
                    // player.
                    driver.Press(Keys.Enter);
                    Assert.Equal(lives - 1, driver.Get<int>("lives"));
                    Assert.False(driver.Get<player>("player1").Dead);
                }
                // Only the death with no lives left sets gameOverLose, so four lives allow five
                // deaths.
                driver.Frames(20);
                Assert.True(driver.Get<bool>("gameOverLose"));
                driver.Press(Keys.Enter);
                Assert.True(driver.Get<bool>("inMainMenu"));
            }
        }

        [Fact]
        public void StompingASnakeScoresOneHundred()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.UseLevels("R..p..R\nR.....R\nR.....R\nR.*1*.R\n+++++++\n");
                driver.Press(Keys.Enter);
                // Forty idle frames let Scooter fall onto the snake below it.
                driver.Frames(40);
                Assert.Equal(100, driver.Get<int>("levelScore"));
                Assert.True(driver.Get<Enemy1[]>("enemies1")[0].Dead());
                Assert.False(driver.Get<player>("player1").Dead);
            }
        }

        [Fact]
        public void ACraneTakesTwoStompsOfTwoHundredEach()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.UseLevels("R.RpR.R\nR.R.R.R\nR.R.R.R\nR.R.R.R\nR.R2R.R\nR.R.R.R\n+++++++\n");
                driver.Press(Keys.Enter);
                Enemy2 crane = driver.Get<Enemy2[]>("enemies2")[0];
                // The loop stops on the first frame the score reaches 200, so the check after it
                // sees a single stomp; the 200-frame limit ends the loop if no stomp comes.
                for (int i = 0; i < 200 && driver.Get<int>("levelScore") < 200; i++)
                    driver.Frame();
                Assert.Equal(200, driver.Get<int>("levelScore"));
                // Ten more frames with the crane still alive show that one stomp does not kill it.
                driver.Frames(10);
                Assert.False(crane.Dead);

                for (int i = 0; i < 200 && !crane.Dead; i++)
                    driver.Frame();
                Assert.Equal(400, driver.Get<int>("levelScore"));
                Assert.True(crane.Dead);
                Assert.False(driver.Get<player>("player1").Dead);
            }
        }

        [Fact]
        public void PauseStopsPlayAndMMutes()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Enter starts play and P pauses. The timer, both enemies' positions and the
                // player's position are recorded and must stay the same through ten frames holding
                // Right.
                driver.Press(Keys.Enter, Keys.P);
                Assert.True(driver.Get<bool>("pause"));
                float timer = driver.Get<float>("timer");
                // Enemy1 exposes its position as a method, while Enemy2 exposes it as a property.
                Vector2 snake = driver.Get<Enemy1[]>("enemies1")[0].Position();
                Vector2 crane = driver.Get<Enemy2[]>("enemies2")[0].Position;
                Vector2 scooter = driver.Get<player>("player1").Level_position;
                driver.Frames(10, Keys.Right);
                Assert.Equal(timer, driver.Get<float>("timer"));
                Assert.Equal(snake, driver.Get<Enemy1[]>("enemies1")[0].Position());
                Assert.Equal(crane, driver.Get<Enemy2[]>("enemies2")[0].Position);
                Assert.Equal(scooter, driver.Get<player>("player1").Level_position);

                // A second P resumes play, so the same ten frames now move Scooter right and lower
                // the timer.
                driver.Press(Keys.P);
                driver.Frames(10, Keys.Right);
                Assert.True(driver.Get<float>("timer") < timer);
                Assert.True(driver.Get<player>("player1").Level_position.X > scooter.X);

                // M mutes the music and the sound effects together; a second M restores both.
                driver.Press(Keys.M);
                Assert.Equal(0f, MediaPlayer.Volume);
                Assert.False(driver.Get<bool>("playSoundEffects"));
                driver.Press(Keys.M);
                Assert.Equal(1f, MediaPlayer.Volume);
                Assert.True(driver.Get<bool>("playSoundEffects"));
            }
        }

        [Fact]
        public void EnemiesCheatLoadsTheNextLevelWithoutEnemies()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The cheat is typed in the main menu as one frame holding Ctrl, Shift and E; the
                // level started afterwards has no first snake and no first crane.
                driver.Frame(Keys.LeftControl, Keys.LeftShift, Keys.E);
                driver.Press(Keys.Enter);
                Assert.Null(driver.Get<Enemy1[]>("enemies1")[0]);
                Assert.Null(driver.Get<Enemy2[]>("enemies2")[0]);

                // Ctrl, Alt and E, typed during play, undoes the cheat. Escape leaves the level
                // and Enter starts it again, now with enemies.
                driver.Frame(Keys.LeftControl, Keys.LeftAlt, Keys.E);
                driver.Press(Keys.Escape, Keys.Enter);
                Assert.NotNull(driver.Get<Enemy1[]>("enemies1")[0]);
                Assert.NotNull(driver.Get<Enemy2[]>("enemies2")[0]);
            }
        }

        [Fact]
        public void ClingCheatMakesCeilingTilesSolid()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Keys.Enter);
                // Tile [19][7] of the shipped level 1 is passable without the cheat.
                Assert.Equal(CollideType.Passable, driver.Get<Level>("level").Tiles[19][7].collideType);

                // Ctrl, Shift and C during play takes effect on the next load: after Escape and
                // Enter the same tile is impassable and the level's private cheatOn is set.
                driver.Frame(Keys.LeftControl, Keys.LeftShift, Keys.C);
                driver.Press(Keys.Escape, Keys.Enter);
                Level level = driver.Get<Level>("level");
                Assert.Equal(CollideType.Impassable, level.Tiles[19][7].collideType);
                Assert.True(GameDriver.Get<bool>(level, "cheatOn"));
            }
        }
    }
}
