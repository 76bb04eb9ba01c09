/*
 * Data and helpers for the level's prize wheel and keyboards. The wheel data holds four rounds of
 * 34 field amounts, where rounds two to four multiply the first round by two, three and four but
 * keep the 0 and -1 markers, plus wheel angles for field centres and pegs. GenerateKeyboard lays
 * keys out row by row from a digit string and hands the list to a level field chosen by id, along
 * with the letters for ids 1 and 2.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Xna.Framework;

namespace GarveVel
{
    partial class GameLevel : DrawableGameComponent
    {
        // kwoty pól koła w każdej rundzie: 0 = bankrut, poniżej 0 = strata kolejki
        int[][] koloKasa = new int[][]
        {
            new int[] { 100, 200, 150, 300, 0, 250, 100, 400, 200, -1, 300, 150, 500, 100, 250, 200, 350, 100, 0, 300, 150, 200, 450, 100, 250, -1, 300, 200, 150, 600, 100, 250, 200, 350 },
            new int[] { 200, 400, 300, 600, 0, 500, 200, 800, 400, -1, 600, 300, 1000, 200, 500, 400, 700, 200, 0, 600, 300, 400, 900, 200, 500, -1, 600, 400, 300, 1200, 200, 500, 400, 700 },
            new int[] { 300, 600, 450, 900, 0, 750, 300, 1200, 600, -1, 900, 450, 1500, 300, 750, 600, 1050, 300, 0, 900, 450, 600, 1350, 300, 750, -1, 900, 600, 450, 1800, 300, 750, 600, 1050 },
            new int[] { 400, 800, 600, 1200, 0, 1000, 400, 1600, 800, -1, 1200, 600, 2000, 400, 1000, 800, 1400, 400, 0, 1200, 600, 800, 1800, 400, 1000, -1, 1200, 800, 600, 2400, 400, 1000, 800, 1400 }
        };

        // kąt koła w środku każdego pola
        float[] koloStart = new float[] { 6.223f, 0.13f, 0.31f, 0.495f, 0.683f, 0.868f, 1.05f, 1.235f, 1.42f, 1.603f, 1.788f, 1.973f, 2.158f, 2.343f, 2.53f, 2.718f, 2.903f, 3.088f, 3.273f, 3.455f, 3.635f, 3.818f, 4.003f, 4.188f, 4.373f, 4.555f, 4.738f, 4.923f, 5.108f, 5.293f, 5.475f, 5.663f, 5.853f, 6.038f };

        // kąty kołków między polami
        float[] stRange = new float[] { 6.130136f, 6.315187f, 0.2200389f, 0.4000098f, 0.5900413f, 0.775022f, 0.9600027f, 1.140015f, 1.33002f, 1.510035f, 1.695045f, 1.880005f, 2.06502f, 2.250021f, 2.435022f, 2.62503f, 2.810031f, 2.995032f, 3.180032f, 3.365033f, 3.545078f, 3.725072f, 3.910073f, 4.095073f, 4.280074f, 4.465075f, 4.645069f, 4.83012f, 5.015071f, 5.200072f, 5.385123f, 5.565167f, 5.760482f, 5.945132f };

        // wychylenie wskazówki tuż za kołkiem: od, do, kąt
        float[][] stCol = new float[][]
        {
            new float[] { 0.00f, 0.03f, 0.06f },
            new float[] { 0.03f, 0.06f, 0.09f },
            new float[] { -0.35f, -0.2f, -0.1f }
        };

        void PlaySfx(int i)
        {
            // Any sfx value other than exactly 1 mutes sound, and the setting is read on each
            // call, so a toggle takes effect at once.
            if (heroAttr.sfx == 1)
            {
                sfx[i].Play();
            }
        }

        string ToMyUpper(string s)
        {
            // Invariant casing gives the same result under any current culture; under Turkish
            // rules, for instance, 'i' would otherwise become a dotted capital.
            return s.ToUpperInvariant();
        }

        // Base64: 16 bajtów IV, potem szyfrogram AES-CBC; klucz to SHA-256 z hasła
        string Decrypt(string text, string password)
        {
            byte[] dane = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
                // The first 16 bytes are the IV and the rest is ciphertext; DecryptCbc strips
                // PKCS7 padding by default, so a wrong password usually throws
                // CryptographicException instead of returning text.
                byte[] tekst = aes.DecryptCbc(dane.AsSpan(16), dane.AsSpan(0, 16));
                return Encoding.UTF8.GetString(tekst);
            }
        }

        // klawiatura: 1 spółgłoski, 2 samogłoski, 3 wszystkie litery; wiersze to liczby klawiszy w rzędach
        void GenerateKeyboard(string litery, string wiersze, int id)
        {
            ArrayList klawisze = new ArrayList();

            // Ids 1 and 2 start at two thirds of the height, and any other id starts at 1.75
            // thirds.
            float y = maxHeight / 3 * 1.75f;
            if (id == 1 || id == 2)
            {
                y = maxHeight / 3 * 2f;
            }

            float rozmiar = spriteKey.Sprite("key").Size.X;
            float odstep = rozmiar + 6;
            int kt = 0;

            for (int w = 0; w < wiersze.Length; w++)
            {
                // Each character is one digit giving a row's key count, so a row holds at most
                // nine keys.
                int ile = wiersze[w] - '0';
                // Centres the row, whose width is ile*odstep less the last gap. With 60-unit keys
                // (pitch 66), five keys and maxWidth 540, x = (540 - 330 + 6) / 2 = 108.
                float x = (maxWidth - ile * odstep + 6) / 2f;
                for (int i = 0; i < ile; i++)
                {
                    Key k = new Key();
                    // Letters run on across rows, so litery needs at least as many characters as
                    // the digits add up to; any extra letters get no key.
                    k.key = litery[kt].ToString();
                    k.scale = Settings.ScreenScale;
                    k.position = new Vector2(x + i * odstep, y + 60 + w * odstep) * Settings.ScreenScale + Settings.ScreenCenterVector;
                    k.width = rozmiar * Settings.ScreenScale;
                    k.height = rozmiar * Settings.ScreenScale;
                    k.keyScale = 0.6f * Settings.ScreenScale;
                    // An origin of half the unscaled text size centres the label on keyPosition,
                    // which lies half a scaled key past position.
                    k.keyOrigin = font.MeasureString(k.key) / 2f;
                    k.keyPosition = k.position + new Vector2(k.width, k.height) / 2f;
                    klawisze.Add(k);
                    kt++;
                }
            }

            // Any id other than 1 or 2 fills the third set, which records no letters.
            if (id == 1)
            {
                alKeys_1 = klawisze;
                spolgloski = litery;
            }
            else if (id == 2)
            {
                alKeys_2 = klawisze;
                samogloski = litery;
            }
            else
            {
                alKeys_3 = klawisze;
            }
        }
    }
}
