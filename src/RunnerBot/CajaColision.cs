/*
 * Holds a labelled collision rectangle and the entity that owns it.
 */
using Microsoft.Xna.Framework;

namespace RunnerBot
{
    public class CajaColision
    {
        public Rectangle Area { get; set; }
        public string Etiqueta { get; set; }
        public Entidad Entidad { get; set; }

        public CajaColision()
        { }
    }
}
