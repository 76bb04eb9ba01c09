/*
 * Global state is kept in static fields shared by all code: GameState holds the current screen and
 * FazaState the phase of a turn.
 */
namespace GarveVel
{
    static class GameState
    {
        public enum StateGame
        {
            Intro,
            SetAvatar,
            MainMenu,
            GoracyTelefon,
            WyborGraczy,
            World,
            Exit
        }

        /// <summary>
        /// Starts as Intro, the enum's zero value, until it is assigned.
        /// </summary>
        public static StateGame stateGame;
    }

    static class FazaState
    {
        public enum State
        {
            Undefined,
            WyborAkcji,
            WjazdKreciola,
            Kreciol,
            Zakrecone,
            ZjazdKreciola,
            Spolgloska,
            SprawdzSpolgloske,
            SprawdzSpolgloske2,
            Samogloska,
            SprawdzSamogloske,
            SprawdzSamogloske2,
            Rozwiazanie,
            RozwiazanieOK,
            Automat,
            AutomatZmianaGracza,
            Pauza,
            Pass,
            Podium,
            WyborGraczy
        }

        /// <summary>
        /// Starts as Undefined until a phase is set.
        /// </summary>
        public static State state;
    }
}
