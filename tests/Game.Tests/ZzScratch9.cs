using System;
using Host;
using TimeManagerEngine;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class ZzScratch9
    {
        private readonly ITestOutputHelper o;
        public ZzScratch9(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Scratch()
        {
            var run = new Run();
            run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
            Player.I.MaxAvailableLevel = Player.I.CurrentLevel = 2;
            for (int i = 0; i < Player.I.comicsShowed.Length; i++) Player.I.comicsShowed[i] = 1;
            Player.I.TutorialEnabled = false;
            run.Do("click ButtonPlay", "wait 5", "click ButtonPlay", "wait 9", "click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk", "wait 0.5");
            run.Do("click BuildingPlace(Clone)", "wait 30");
            foreach (var m in UnityEngine.Object.FindObjectsOfType<ProductionBuilding>()) o.WriteLine(m.transform.Path + " " + m.transform.position + " sp " + m.spawnPoint + " prod " + (m.product ? m.product.transform.position.ToString() : "none"));
            try { run.Dispose(); } catch (Exception e) { o.WriteLine(string.Join("\n", EngineLoop.Errors)); }
        }
    }
}
