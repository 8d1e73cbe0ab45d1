/*
 * Holds one player's running score statistics and updates them each time a round ends, through
 * processScores. The properties expose the raw fields with no checks, while processScores keeps
 * them consistent: it records the last score, raises the personal best, adds to the total, counts
 * the round and recomputes the average. In single-player sessions a new personal best is also
 * submitted to the shared high-score storage under the signed-in gamertag, or under Guest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using Highscores2;

namespace CALBERA
{
    public class PlayerObject
    {
        string name;

        int lastScore = 0;
        int hiScore = 0;
        int avgScore = 0;
        int totalScore = 0;

        int roundsCompleted = 0;

        public PlayerObject(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public int LastScore
        {
            get
            {
                return lastScore;
            }
            set
            {
                lastScore = value;
            }
        }
        public int HiScore
        {
            get
            {
                return hiScore;
            }
            set
            {
                hiScore = value;
            }
        }
        public int AvgScore
        {
            get
            {
                return avgScore;
            }
            set
            {
                avgScore = value;
            }
        }
        public int TotalScore
        {
            get
            {
                return totalScore;
            }
            set
            {
                totalScore = value;
            }
        }
        public int RoundsCompleted
        {
            get
            {
                return roundsCompleted;
            }
            set
            {
                roundsCompleted = value;
            }
        }

        /// <summary>
        /// Precondition: GameSession.level must be 0 to 4 to index levels; other values throw
        /// IndexOutOfRangeException, but only in single-player when score beats hiScore.
        /// </summary>
        public void processScores(int score, PlayerIndex playerIndex)
        {
            lastScore = score;

            string[] levels = { "WMWYD", "EASY", "NORMAL", "HARD", "NTMTO" };

            if (!GameSession.multiplayer)
            {
                // Only a strictly higher score counts, so ties are not resubmitted, and because
                // hiScore starts at 0 a score of 0 never is.
                if (score > hiScore)
                {
                    string name = "";

                    if (Gamer.SignedInGamers[playerIndex] == null)
                    {
                        name = "Guest";
                    }
                    else
                    {
                        name = Gamer.SignedInGamers[playerIndex].Gamertag;
                    }

                    hiScore = score;
                    Highscore scoreToAdd = new Highscore(DateTime.Now, name, GameSession.mode, score, 0, levels[GameSession.level]);
                    Storage.Instance.AddHighscore(scoreToAdd, false);
                }
            }
            else
            {
                if (score > hiScore)
                {
                    hiScore = score;
                }
            }


            totalScore += score;

            roundsCompleted++;

            // Integer division truncates: a total of 250 over 3 rounds gives 83. roundsCompleted
            // was just incremented, so starting from 0 it is never zero here.
            avgScore = totalScore / roundsCompleted;
        }
    }
}
