using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using RunnerBot;
using Xunit;

// MonoGame se queda con el primer hilo que lo usa: todas las pruebas corren en uno.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RoboRun.Tests {
    /// <summary>
    /// Un Game1 abierto como lo abre la aplicación, con una carpeta de datos propia.
    /// </summary>
    public sealed class Juego : IDisposable {
        public readonly Game1 Game;
        public readonly string Archivo;

        public Juego(string guardado = null, string carpeta = null) {
            carpeta ??= Directory.CreateTempSubdirectory("minibot").FullName;
            Directory.CreateDirectory(Path.Combine(carpeta, "Documents"));
            Environment.SetEnvironmentVariable("HOME", carpeta);
            Archivo = Path.Combine(carpeta, "Documents", "robotrun.dat");
            if (guardado != null) {
                File.WriteAllText(Archivo, guardado);
            }
            Principal.Rand = new Random();
            Game = new Game1();
            Game.RunOneFrame();
        }

        public string Carpeta => Path.GetDirectoryName(Path.GetDirectoryName(Archivo));

        public void Frames(int n) {
            for (int i = 0; i < n; i++) {
                Game.Tick();
            }
        }

        public void Presionar(float x, float y) {
            PantallaTactil.Tocar(TouchLocationState.Pressed, new Vector2(x, y));
            Game.Tick();
        }

        public void Soltar(float x, float y) {
            PantallaTactil.Tocar(TouchLocationState.Released, new Vector2(x, y));
            Game.Tick();
        }

        /// <summary>
        /// Un toque completo: el dedo se posa en un cuadro y se levanta en otro.
        /// </summary>
        public void Tocar(float x, float y) {
            Presionar(x, y);
            Soltar(x, y);
        }

        public T Campo<T>(string nombre) => Campo<T>(Game, nombre);

        public static T Campo<T>(object objeto, string nombre) {
            for (Type t = objeto.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) {
                    return (T)f.GetValue(objeto);
                }
            }
            throw new MissingFieldException(nombre);
        }

        public string Estado => Campo<object>("edo").ToString();

        public Heroe Heroe => Game.heroe;

        /// <summary>
        /// Toca Jugar y deja al héroe sobre un piso fijo bajo él, para que no caiga mientras se prueba.
        /// </summary>
        public void JugarConPiso() {
            Tocar(720, 945);
            Principal.AgregarEntidad(new Plataforma { Posicion = new Vector2(Heroe.Posicion.X, 1200) });
            Frames(60);
        }

        /// <summary>
        /// Un enemigo aparece sobre el héroe un cuadro y se retira.
        /// </summary>
        public void Golpear() {
            Enemigo e = new Enemigo { Objetivo = Heroe, Posicion = Heroe.Posicion };
            Principal.AgregarEntidad(e);
            Game.Tick();
            Principal.BorrarEntidad(e);
        }

        public List<Entidad> Entidades => Campo<List<Entidad>>("Entidades");

        public void Dispose() => Game.Dispose();
    }
}
