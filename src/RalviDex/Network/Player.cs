/*
 * Holds the local player's profile and turns it to and from a Hashtable of named keys, which
 * SavePlayer encodes as JSON and writes under a main and a backup PlayerPrefs key through
 * FrozenPlayerPrefs. LoadPlayer decodes the main key first and tries the backup only when that
 * fails. A successful load replaces every field from the decoded table.
 */
using System;
using System.Collections;
using Procurios.Public;

namespace RalviDex.Network
{
    /// <summary>
    /// The local player's profile: name, country, tickets, medals, ranked and skilled points and
    /// level. It is saved twice, so a damaged main save falls back to the backup.
    /// </summary>
    public class Player : IHashtableSerializer
    {
        #region Enums
        public enum Mode
        {
            cup,
            skilled,
            ranked,
        }

        public enum Period
        {
            realtime,
            daily,
            weekly,
            monthly,
            general,
        }

        /// <summary>
        /// Ranking grouping: one row per player, per country or per device.
        /// </summary>
        public enum Type
        {
            user,
            flag,
            device,
        }
        #endregion

        #region Properties
        public string PlayerName { get; private set; }
        public int Flag { get; private set; }
        public float Level { get; set; }
        public int Tickets { get; private set; }
        public int Gold { get; set; }
        public int Silver { get; set; }
        public int Bronze { get; set; }
        public int Ranked { get; set; }
        public int Skilled { get; set; }
        #endregion

        /// <summary>
        /// A new profile starts at Level 1 with 3 tickets; the name is empty and the other counts
        /// are 0.
        /// </summary>
        public Player()
        {
            PlayerName = string.Empty;
            Level = 1;
            Tickets = 3;
        }

        public Hashtable Serialization
        {
            get
            {
                Hashtable ht = new Hashtable();
                // The name is stored under "Name", not "PlayerName", and the setter below reads
                // that same key, so the two lists must be changed together.
                ht["Name"] = PlayerName;
                ht["Flag"] = Flag;
                ht["Level"] = Level;
                ht["Tickets"] = Tickets;
                ht["Gold"] = Gold;
                ht["Silver"] = Silver;
                ht["Bronze"] = Bronze;
                ht["Ranked"] = Ranked;
                ht["Skilled"] = Skilled;
                return ht;
            }
            set
            {
                // A key missing from the table reads as null, which Convert turns into 0 or an
                // empty name. A partial save therefore gives Level 0 rather than the constructor's
                // 1.
                PlayerName = Convert.ToString(value["Name"]);
                Flag = Convert.ToInt32(value["Flag"]);
                Level = Convert.ToSingle(value["Level"]);
                Tickets = Convert.ToInt32(value["Tickets"]);
                Gold = Convert.ToInt32(value["Gold"]);
                Silver = Convert.ToInt32(value["Silver"]);
                Bronze = Convert.ToInt32(value["Bronze"]);
                Ranked = Convert.ToInt32(value["Ranked"]);
                Skilled = Convert.ToInt32(value["Skilled"]);
            }
        }

        #region Methods
        public void SetName(string name)
        {
            PlayerName = name;
        }

        public void SetCountry(int flag)
        {
            Flag = flag;
        }

        public void AddTickets(int count)
        {
            Tickets += count;
        }

        public void RemoveTickets(int count)
        {
            Tickets -= count;
        }

        public void SavePlayer()
        {
            // The same JSON goes to both keys, and each write is saved to disk at once, so either
            // key can restore the profile.
            string json = JSON.JsonEncode(Serialization);
            FrozenPlayerPrefs.SetString(PlayerPrefsKeys.PlayerSave.ToString(), json);
            FrozenPlayerPrefs.SetString(PlayerPrefsKeys.PlayerSaveBackup.ToString(), json);
        }

        /// <summary>
        /// False when neither save can be read; the player is left as it was then.
        /// </summary>
        public bool LoadPlayer()
        {
            // The || stops at the first success, so the backup is read only when the main save
            // fails.
            return Load(PlayerPrefsKeys.PlayerSave) || Load(PlayerPrefsKeys.PlayerSaveBackup);
        }

        private bool Load(PlayerPrefsKeys key)
        {
            // An absent key yields the empty string. Any text that does not decode to a Hashtable
            // returns false before a field is touched.
            Hashtable saved = JSON.JsonDecode(FrozenPlayerPrefs.GetString(key.ToString(), string.Empty)) as Hashtable;
            if (saved == null)
                return false;

            Serialization = saved;
            return true;
        }
        #endregion
    }
}
