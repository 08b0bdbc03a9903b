/*
 * Background building made of a random stack of 3 to 5 floor sprites plus a top piece, all plain
 * Entidad objects that share one X. A random depth sets its draw index, scale, grey tint and
 * horizontal speed, so deeper buildings are smaller, darker and slower. Agregar and Eliminar hand
 * every piece to Principal, and Avanzar moves them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RunnerBot {
    public class Edificio {
        private Int32 Altura;
        public Vector2 Posicion;
        private List<Entidad> Pisos;
        float Profundidad;
        float escala;

        public Edificio(bool ApareceAlAzar) {
            // Random placement spreads X over [100, Dimensiones.X); otherwise the building starts
            // just inside the right edge.
            Posicion = new Vector2(ApareceAlAzar ? Principal.Rand.Next(100, Principal.Dimensiones.X) : Principal.Limite.Right-1, Principal.Suelo + 150);
            Altura = Principal.Rand.Next(3, 6);
            Profundidad = (float)Principal.Rand.NextDouble();
            float Indice = Profundidad * 0.1f + 0.9f;
            // For example, depth 0.5 gives index 0.95, scale 0.65 and grey level 0.325, and the
            // building moves at 0.65 times the scene speed.
            escala = 1 - Profundidad * 0.7f;
            float col = escala / 2;
            Color tint = new Color(col, col, col);
            Pisos = new List<Entidad>();
            for (int i = 0; i < Altura; i++) {
                // Origin offsets of (i + 1) * 300 stack the floors upward from the shared
                // position, and the top piece sits one step above the last floor.
                Entidad F = new Entidad() {
                    Posicion = Posicion,
                    Origen = new Vector2(150, (i + 1) * 300),
                    AreaRecorte = new Rectangle(2100, 2100, 300, 300),
                    IndiceZ = Indice,
                    Escala = new Vector2(escala),
                    Tinte = tint
                };
                Pisos.Add(F);
            }
            Pisos.Add(new Entidad() {
                Posicion = Posicion,
                Origen = new Vector2(150, (Altura + 1) * 300),
                AreaRecorte = new Rectangle(1800, 2100, 300, 300),
                IndiceZ = Indice,
                Escala = new Vector2(escala),
                Tinte = tint
            });
        }

        public void Agregar() {
            foreach (Entidad e in Pisos) {
                Principal.AgregarEntidad(e);
            }
        }

        public void Eliminar() {

            foreach (Entidad e in Pisos) {
                Principal.BorrarEntidad(e);
            }
        }

        public void Avanzar() {
            Posicion.X -= escala * Principal.VelocidadEscena();
            foreach (Entidad e in Pisos) {
                // Vector2 is a struct, so each piece holds its own copy of the position and has to
                // be moved here.
                e.Posicion.X = Posicion.X;
            }
        }
    }
}
