/*
 * Tests the player's movement and collision rules directly, without the menus. Load writes a
 * layout through GameDriver.UseLevels and has a Level build level 1 from it, returning the player
 * and filling the snake and crane arrays. Updates steps only the player, with the camera at the
 * origin, so nothing else moves unless a test steps it. Where a test moves the player, it calls
 * the move before Update in each step. xUnit creates a fresh instance for each test, and Dispose
 * removes that test's folder and game.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace SuperScooter.Tests
{
    //The player as Level.LoadContent creates it, on small layouts of the tests' own
    public class PlayerTests : IDisposable
    {
        readonly GameDriver driver = new GameDriver();
        Level level;
        Enemy1[] snakes;
        Enemy2[] cranes;

        player Load(params string[] rows)
        {
            driver.UseLevels(string.Join("\n", rows) + "\n");
            level = new Level(driver.Game, 1);
            player scooter = null;
            level.LoadContent(driver.Game, out snakes, out cranes, ref scooter, "squirrel");
            return scooter;
        }

        static void Updates(player scooter, int count)
        {
            for (int i = 0; i < count; i++)
                scooter.Update(Point.Zero);
        }

        public void Dispose()
        {
            driver.Dispose();
        }

        [Fact]
        public void FallsAndLandsOnAPlatformsTopAndOnGround()
        {
            player scooter = Load("R.p...R",
                                  "R.....R",
                                  "R.<->.R",
                                  "R.....R",
                                  "+++++++");
            Updates(scooter, 30);
            // After the fall, x is 80 and y is 40, which rests the 40-pixel player on a platform
            // top at 80.
            Assert.Equal(new Vector2(80, 40), scooter.Level_position);

            for (int i = 0; i < 20; i++)
            {
                // Twenty steps of 6 carry it past the platform's end, and it falls to the ground,
                // ending at y 120.
                scooter.Move_Right(6);
                scooter.Update(Point.Zero);
            }
            Updates(scooter, 30);
            Assert.Equal(120, scooter.Level_position.Y);
            Assert.False(scooter.Dead);
        }

        [Fact]
        public void WallsAndTheScreensLeftEdgeStopAWalk()
        {
            player scooter = Load("R..p..R",
                                  "+++++++");
            for (int i = 0; i < 20; i++)
                scooter.Move_Right(6);
            // The wall tile at 240 stops it at 200, which is 240 less its 40-pixel width.
            Assert.Equal(200, scooter.Level_position.X);

            for (int i = 0; i < 30; i++)
                scooter.Move_Left(6, 0);
            // Thirty steps left end at 40, the right edge of the first column's wall.
            Assert.Equal(40, scooter.Level_position.X);

            // From 46, a step of 6 would reach 40, but cameraX 45 holds it at 45.
            scooter.Move_Right(6);
            scooter.Move_Left(6, 45);
            Assert.Equal(45, scooter.Level_position.X);
        }

        [Fact]
        public void JumpsOnlyFromATile()
        {
            player scooter = Load("R.p.R",
                                  "+++++");
            // Two updates leave it at rest on the floor. After the jump it rises 11.5 and then 11
            // pixels, to y -22.5, where Jump fails because no tile is beneath it.
            Updates(scooter, 2);
            Assert.True(scooter.Jump());
            Updates(scooter, 2);
            Assert.True(scooter.Level_position.Y < 0);
            Assert.False(scooter.Jump());
            Updates(scooter, 60);
            // Sixty updates cover the whole 24-frame rise and the fall back onto the floor at y 0.
            Assert.Equal(0, scooter.Level_position.Y);
        }

        [Fact]
        public void JumpsUpThroughPlatformsAndStopsUnderImpassableTiles()
        {
            player scooter = Load("R...R",
                                  "R.-.R",
                                  "R...R",
                                  "R.p.R",
                                  "+++++");
            // The jump rises 138 pixels from y 120 to -18, passing up through the platform row,
            // then lands on that platform's top at y 0.
            scooter.Jump();
            Updates(scooter, 60);
            Assert.Equal(0, scooter.Level_position.Y);

            scooter = Load("R...R",
                           "R.R.R",
                           "R...R",
                           "R.p.R",
                           "+++++");
            scooter.Jump();
            // The head meets the underside of the impassable tile at 80, so the highest point
            // reached is 80, and it then falls back to 120.
            int highest = 120;
            for (int i = 0; i < 60; i++)
            {
                scooter.Update(Point.Zero);
                highest = Math.Min(highest, (int)scooter.Level_position.Y);
            }
            Assert.Equal(80, highest);
            Assert.Equal(120, scooter.Level_position.Y);
        }

        [Fact]
        public void ComingDownOnAnEnemyStompsItAndTouchingItFromTheSideKills()
        {
            player scooter = Load("R..p..R",
                                  "R.....R",
                                  "R.....R",
                                  "R.*1*.R",
                                  "+++++++");
            bool stomped = false;
            for (int i = 0; i < 60 && !stomped; i++)
            {
                // Each step moves the snake first, then tests contact, then moves the player.
                snakes[0].Update(null, null);
                stomped = scooter.Enemy_Collision(snakes[0].BoundingRectangle);
                scooter.Update(Point.Zero);
            }
            Assert.True(stomped);
            Assert.False(scooter.Dead);
            // After a stomp, the bounce has lifted the player above the snake's top.
            Assert.True(scooter.Level_position.Y < snakes[0].BoundingRectangle.Top);

            scooter = Load("R.p..1.R",
                           "++++++++");
            bool touched = false;
            // Here the player stands still and only the snake is stepped; the side contact kills
            // the player, and Enemy_Collision never returns true.
            for (int i = 0; i < 120 && !scooter.Dead; i++)
            {
                snakes[0].Update(null, null);
                touched |= scooter.Enemy_Collision(snakes[0].BoundingRectangle);
                scooter.Update(Point.Zero);
            }
            Assert.True(scooter.Dead);
            Assert.False(touched);
        }

        [Fact]
        public void APitsBottomAndFallingOutOfTheLevelKill()
        {
            player scooter = Load("R.p.R",
                                  "R...R",
                                  "++bb+");
            Updates(scooter, 60);
            Assert.True(scooter.Dead);

            // With no floor row, it falls below the second row, past 80 pixels, and dies there.
            scooter = Load("R.p.R",
                           "R...R");
            Updates(scooter, 60);
            Assert.True(scooter.Dead);
        }

        [Fact]
        public void CollisionNeedsTheObjectsToMeetOnBothAxes()
        {
            Collideable a = new Collideable();
            Collideable below = new Collideable();
            Collideable farBelow = new Collideable();
            a.SetPosition(Vector2.Zero);
            below.SetPosition(new Vector2(10, 41));
            farBelow.SetPosition(new Vector2(200, 41));
            // Overlapping x ranges with a y offset of 41 count as a collision; the same y offset
            // at x 200 does not.
            Assert.True(a.Collision(below));
            Assert.False(a.Collision(farBelow));
        }

        [Fact]
        public void FinishesOnlyAtTheAcorn()
        {
            player scooter = Load("R.pX.R",
                                  "++++++");
            Assert.False(scooter.Finish(level.FinishLine));
            for (int i = 0; i < 4; i++)
                scooter.Move_Right(6);
            // Four steps of 6 move it 24 pixels, enough for the shell to cover the finish point.
            Assert.True(scooter.Finish(level.FinishLine));
        }
    }
}
