// A replacement of the Highscores2 score storage library, written from the game's calls: the
// scores are kept in an XML file; Network (sharing scores with other consoles over LIVE) is a
// plain stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Highscores2
{
    public class Highscore
    {
        public DateTime Date { get; set; }
        public string Gamertag { get; set; }
        public string Mode { get; set; }
        public int Score { get; set; }
        /// <summary>A second number kept with the score; the game always passes 0.</summary>
        public int Data { get; set; }
        public string Note { get; set; }

        /// <summary>For the XML serializer.</summary>
        public Highscore() { }

        public Highscore(DateTime date, string gamertag, string mode, int score, int data, string note)
        {
            Date = date;
            Gamertag = gamertag;
            Mode = mode;
            Score = score;
            Data = data;
            Note = note;
        }
    }

    public class HighscoreEventArgs : EventArgs { }

    public delegate void HighscoreEventHandler(object sender, HighscoreEventArgs e);

    public class Storage
    {
        /// <summary>Where the scores file is kept; tests may point it elsewhere.</summary>
        public static string Folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CALBERA");

        public static Storage Instance { get; private set; }

        public event EventHandler LoadComplete;
        public event EventHandler HighscoresChanged;
        public event EventHandler SaveComplete;
        /// <summary>A PC's one storage place is never refused, so this is never raised.</summary>
        public event EventHandler UserRefusedStorage { add { } remove { } }
        public event HighscoreEventHandler NewHighscoreFound;

        List<Highscore> scores = new List<Highscore>();
        XmlSerializer serializer = new XmlSerializer(typeof(List<Highscore>));

        static string FilePath
        {
            get { return Path.Combine(Folder, "highscores.xml"); }
        }

        public static Storage Attach(Game game, bool unused)
        {
            Instance = new Storage();
            return Instance;
        }

        /// <summary>Reads the scores file (none yet: no scores), then raises LoadComplete.</summary>
        public bool StartLoading()
        {
            scores = new List<Highscore>();
            if (File.Exists(FilePath))
            {
                using (FileStream stream = File.OpenRead(FilePath))
                    scores = (List<Highscore>)serializer.Deserialize(stream);
            }

            if (LoadComplete != null)
                LoadComplete(this, EventArgs.Empty);
            return true;
        }

        /// <summary>A PC has one storage place, so this loads it again.</summary>
        public void ReselectStorage()
        {
            StartLoading();
        }

        public void AddHighscore(Highscore highscore, bool unused)
        {
            bool best = !scores.Any(s => s.Mode == highscore.Mode && s.Score >= highscore.Score);
            scores.Add(highscore);

            Directory.CreateDirectory(Folder);
            using (FileStream stream = File.Create(FilePath))
                serializer.Serialize(stream, scores);

            if (HighscoresChanged != null)
                HighscoresChanged(this, EventArgs.Empty);
            if (SaveComplete != null)
                SaveComplete(this, EventArgs.Empty);
            if (best && NewHighscoreFound != null)
                NewHighscoreFound(this, new HighscoreEventArgs());
        }

        /// <summary>
        /// At most max scores, best first; a null gamertag or mode matches any. The game passes
        /// null for the other two arguments, and they are not used.
        /// </summary>
        public Highscore[] QueryHighscores(string gamertag, string mode, object unused1, object unused2, int max)
        {
            return scores.Where(s => (gamertag == null || s.Gamertag == gamertag) && (mode == null || s.Mode == mode))
                .OrderByDescending(s => s.Score).Take(max).ToArray();
        }
    }

    /// <summary>Sharing scores with other consoles over LIVE: there is none.</summary>
    public class Network
    {
        public static Network Instance { get; } = new Network();

        public void ShareSomeHighscores() { }
    }

    public class GamerEventArgs : EventArgs { }

    public class SessionEstablishedEventArgs : EventArgs { }
}
