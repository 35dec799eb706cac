namespace SuperScooter
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    #endregion

    /// <summary>
    /// The main class.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // The using block disposes the game once Run returns or throws.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
