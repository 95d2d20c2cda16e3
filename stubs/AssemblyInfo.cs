// The tests may set what only a test may set in the stand-ins (the genuineness check, recorded calls).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
