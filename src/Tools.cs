/*
 * Game progress is stored as JSON in a GarveVel folder under the user's local application data:
 * the Hero in hero.json and the hot-phone player list in hot.json. A missing file gives a default
 * Hero or an empty list, and each save rewrites its whole file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GarveVel
{
    // Zapis stanu gry: bohater i lista graczy gorącego telefonu, w plikach JSON w katalogu danych użytkownika.
    static class Tools
    {
        public enum RodzajGracza
        {
            user = 0,
            komputer
        }

        public struct Gracz
        {
            public RodzajGracza gracz;
            public string imie;
            public int kt;
            public bool mezczyzna;
            public int maxScore;
            public int score;
        }

        public class Hero
        {
            public string name = "";
            public int ktAv = 1;
            public int sexAv;
            public string language = "";
            public int ktHaslo;
            public int sLevel;
            public int wLevel = 1;
            public int level;
            public int ktGra;
            public int cOpinia;
            public int sfx = 1;
            public int music = 1;
            public int ktReklama;
            public int zaleglaReklama;
            public int vip;
        }

        /// <summary>
        /// Hero and Gracz expose fields, not properties, so without IncludeFields they would
        /// serialize as empty objects.
        /// </summary>
        static JsonSerializerOptions opcje = new JsonSerializerOptions { IncludeFields = true };

        static string Plik(string nazwa)
        {
            string katalog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GarveVel");
            // The folder is created when missing, so every load or save can assume it exists.
            Directory.CreateDirectory(katalog);
            return Path.Combine(katalog, nazwa);
        }

        public static Hero LoadGame()
        {
            string plik = Plik("hero.json");
            if (!File.Exists(plik))
            {
                return new Hero();
            }
            // Fields absent from the JSON keep their initializers, such as sfx = 1; malformed JSON
            // throws JsonException.
            return JsonSerializer.Deserialize<Hero>(File.ReadAllText(plik), opcje);
        }

        public static void SaveGame(Hero hero)
        {
            File.WriteAllText(Plik("hero.json"), JsonSerializer.Serialize(hero, opcje));
        }

        public static ArrayList LoadHot()
        {
            string plik = Plik("hot.json");
            if (!File.Exists(plik))
            {
                return new ArrayList();
            }
            return new ArrayList(JsonSerializer.Deserialize<List<Gracz>>(File.ReadAllText(plik), opcje));
        }

        public static void SaveHot(ArrayList gracze)
        {
            List<Gracz> lista = new List<Gracz>();
            // Each element is unboxed to Gracz, so any other type throws InvalidCastException; the
            // typed list lets the serializer write each player's fields.
            foreach (Gracz g in gracze)
            {
                lista.Add(g);
            }
            File.WriteAllText(Plik("hot.json"), JsonSerializer.Serialize(lista, opcje));
        }
    }
}
