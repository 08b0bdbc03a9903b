// Stand-in for the phone's launcher: starts the app's main activity, as Android does when the
// app is opened. On the desktop the game runs until its window is closed.
new RoboRun.MainActivity().Lanzar();
