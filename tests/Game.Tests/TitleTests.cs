using UnityEngine;
using static Player.Commands;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : Play
    {
        // A1: no save hides the load button; a saved slot shows it; the version text reads "Ver " + version.
        [Fact]
        public void TitleStartUpShowsVersionAndLoadButtonOnlyWithASave()
        {
            Start("Title");
            Assert.False(Find("Canvas/LoadButton").activeSelf);
            Assert.Contains("text = Ver " + Application.version, Type("get VerText Text text"));

            Engine.Reset();
            ES2.Save(new[] { false, true }, "Saved");
            Start("Title");
            Assert.True(Find("Canvas/LoadButton").activeSelf);
        }
    }
}
