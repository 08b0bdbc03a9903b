/*
 * Keeps loaded sound effects by name and plays them on request. Each name must go through
 * CargaSonido before Reproducir uses it. Nothing plays until HaySonido is set true, since it
 * starts false.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace RunnerBot {
    public class Sonidos {
        private ContentManager content;
        private Dictionary<string, SoundEffect> listaSonidos = new Dictionary<string, SoundEffect>();
        public bool HaySonido { get; set; }
        public Sonidos(ContentManager contentManager) {
            content = contentManager;
            SoundEffect.MasterVolume = 1.0f;
        }
        public void Reproducir(string sonido, float Volumen=1f) {
            if (!HaySonido) {
                return;
            }
            SoundEffect sfx = listaSonidos[sonido];
            // Exceptions from Play are swallowed, so a failed sound does not interrupt the update
            // that asked for it.
            try {
                sfx.Play(Volumen, 0f, 0f);
            } catch {

            }

        }
        public void CargaSonido(string sonido) {
            if (!listaSonidos.ContainsKey(sonido)) {
                listaSonidos.Add(sonido, content.Load<SoundEffect>(sonido));
            }
        }
    }
}
