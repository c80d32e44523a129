using System;
using System.IO;
using System.Text.Json;
using PeldaDor;

namespace Play
{
    /// <summary>
    /// The six tables of GameData.json, as ManagerData holds them; sprites and prefabs are left
    /// out and filled in by Prefabs.
    /// </summary>
    public class GameData
    {
        public DataSeed[] seeds;
        public DataField[] fields;
        public DataTree[] trees;
        public DataCage[] cages;
        public DataFood[] foods;
        public DataDecorate[] decorates;

        public static GameData Load()
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameData.json"));
            return JsonSerializer.Deserialize<GameData>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
