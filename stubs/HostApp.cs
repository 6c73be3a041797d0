// Stand-in for the native mobile app that hosts the game (reached through the Android bridge's
// "callApp"). It logs each message, and answers on the next frame by SendMessage to the named
// object, from its own state: which levels are unlocked. It never takes a payment and never
// unlocks through a share; only a test's own call to Unlock opens a level.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Host
{
    public static class HostApp
    {
        public const int Price = 600;
        static readonly HashSet<int> unlocked = new HashSet<int>();
        static readonly List<KeyValuePair<int, string[]>> replies = new List<KeyValuePair<int, string[]>>();
        static int lastLevel, lockedAsks;

        static HostApp() { Engine.Ticked += Deliver; }

        /// <summary>Opens a level, as a purchase made elsewhere would; only tests call this.</summary>
        public static void Unlock(int level) { unlocked.Add(level); }

        /// <summary>Forgets unlocks and pending replies (for tests).</summary>
        public static void Reset() { unlocked.Clear(); replies.Clear(); lastLevel = lockedAsks = 0; }

        public static void CallApp(string json)
        {
            Engine.Report("host <- " + json);
            JsonElement root = JsonDocument.Parse(json).RootElement;
            string type = Field(root, "type");
            string answer = null;
            switch (type)
            {
                case "LevelLock":
                    var locks = new List<string>();
                    for (int i = 1; i <= 12; i++) locks.Add("{\"LevelLock" + i + "\":" + (unlocked.Contains(i) ? 0 : 1) + "}");
                    answer = "{\"type\":\"LevelLock\",\"result\":[" + string.Join(",", locks) + "]}";
                    break;
                case "getLevelStatus":
                case "pay":
                case "shareUnlock":
                    JsonElement data;
                    if (root.TryGetProperty("data", out data) && data.ValueKind == JsonValueKind.Object && data.TryGetProperty("scenceId", out JsonElement id))
                        lastLevel = id.GetInt32();
                    if (unlocked.Contains(lastLevel)) answer = "{\"type\":\"getLevelStatus\",\"result\":0}";
                    else answer = "{\"type\":\"getLevelStatus\",\"result\":1,\"price\":" + Price + ",\"payNum\":" + (++lockedAsks) + "}";
                    break;
                case "userCenter":
                case "playVideo":
                case "share":
                    answer = "{\"type\":\"" + type + "\"}";
                    break;
            }
            string goName = Field(root, "goName"), funcName = Field(root, "funcName");
            if (answer != null && goName != null && funcName != null)
                replies.Add(new KeyValuePair<int, string[]>(Time.frameCount, new[] { goName, funcName, answer }));
        }

        static string Field(JsonElement root, string name)
        {
            JsonElement v;
            return root.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        static void Deliver()
        {
            foreach (var reply in replies.ToArray())
            {
                if (reply.Key >= Time.frameCount) continue;
                replies.Remove(reply);
                Engine.Report("host -> " + reply.Value[1] + " " + reply.Value[2]);
                GameObject target = GameObject.Find(reply.Value[0]);
                if (target == null) Debug.LogError("host: no object named " + reply.Value[0]);
                else target.SendMessage(reply.Value[1], reply.Value[2]);
            }
        }
    }
}
