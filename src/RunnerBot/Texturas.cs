/*
 * Holds two static Texture2D slots, Sprites and Pixel, shared across the program; the constructor
 * sets nothing.
 */
using Microsoft.Xna.Framework.Graphics;

namespace RunnerBot {
    public class Texturas {
        public static Texture2D Sprites;
        public static Texture2D Pixel;
        public Texturas() {

        }
    }
}
