namespace SInv
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the game releases its graphics and content when Run returns.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
