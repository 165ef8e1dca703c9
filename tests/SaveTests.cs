using Example;
using UnityEngine;
using soltaLix;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : World
    {
        [Fact]
        public void PlayerValueSurvivesRestart()
        {
            PlayScene.Build();
            MnSave.ins.player.Cash = 1234;

            Restart();
            PlayScene.Build();

            Assert.Equal(1234, MnSave.ins.player.Cash);
        }
    }
}
