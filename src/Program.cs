/*
 * Entry point: creates the game, runs its loop and disposes it afterwards.
 */
namespace GarveVel
{
    static class Program
    {
        static void Main()
        {
            using (GarveVelGame gra = new GarveVelGame())
            {
                gra.Run();
            }
        }
    }
}
