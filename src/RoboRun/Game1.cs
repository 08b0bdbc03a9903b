/*
 * Sets the game up on a 1440 by 2560 design resolution in full screen, and builds a scale matrix
 * from the real viewport before the base setup runs. On each update, Back or Escape sends the
 * Android task to the background instead of ending the game, and then the base update runs.
 */
using RunnerBot;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RoboRun {
    public class Game1 : Principal {
        public Game1() : base(new Point(1440, 2560)) {
            Graphics.IsFullScreen = true;
        }

        protected override void Initialize() {
            Graphics.PreferredBackBufferWidth = Dimensiones.X;
            Graphics.PreferredBackBufferHeight = Dimensiones.Y;
            Graphics.ApplyChanges();
            // ApplyChanges has to run before the viewport is read. On a 1080 by 1920 viewport,
            // both factors come out as 0.75.
            scaleX = (float)GraphicsDevice.Viewport.Width / Dimensiones.X;
            scaleY = (float)GraphicsDevice.Viewport.Height / Dimensiones.Y;
            scale = Matrix.CreateScale(scaleX, scaleY, 1);

            base.Initialize();
        }

        protected override void LoadContent() {
            base.LoadContent();
        }

        protected override void Update(GameTime gameTime) {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape)) {
                Activity.MoveTaskToBack(true);
            }
            base.Update(gameTime);
        }

    }
}
