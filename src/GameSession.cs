/*
 * Holds the state of one play session in static fields shared by all screens: the player list,
 * whose turn it is, the round number, and the chosen mode, level and chapter. createSession
 * rebuilds the player list and resets turn and round, so it must run before currentPlayer or
 * nextPlayer are used. Player indexes are 1-based throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBERA
{
    static class GameSession
    {
        public static List<PlayerObject> players;
        public static int currentPlayerIndex;
        public static int currentRound;
        public static bool multiplayer;
        public static string mode; 

        public static int level;
        public static int chapter; 

        static GameSession()
        {
            players = new List<PlayerObject>();
        }

        public static void createSession(int numPlayers)
        {
            if (numPlayers > 1) multiplayer = true;
            else multiplayer = false;

            players.Clear();

            for (int x = 0; x < numPlayers; x++)
            {
                // Names are 1-based: three players give "PLAYER 1", "PLAYER 2" and "PLAYER 3".
                players.Add(new PlayerObject("PLAYER " + (x + 1)));
            }

            // 1-based; currentPlayer subtracts one when indexing the list.
            currentPlayerIndex = 1;
            currentRound = 1;
        }

        /// <summary>
        /// Requires at least one player, since with an empty list index 0 is out of range.
        /// </summary>
        public static PlayerObject currentPlayer()
        {
            return players[currentPlayerIndex - 1];
        }

        /// <summary>
        /// With 2 players, index 1 becomes 2; from 2 it goes to 3, which exceeds the count, so it
        /// wraps to 1 and currentRound goes up by one.
        /// </summary>
        public static void nextPlayer()
        {
            currentPlayerIndex += 1;

            if (currentPlayerIndex > players.Count())
            {
                currentPlayerIndex = 1;
                currentRound += 1;
            }
        }

        public static void setMode(string inputMode)
        {
            mode = inputMode;
        }

        public static void setLevel(int inputLevel)
        {
            level = inputLevel;
        }

        public static void setChapter(int inputChapter)
        {
            chapter = inputChapter;
        }

    }
}
