using System;
using System.Collections.Generic;
using Host;
using TimeManagerEngine;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class ZzGuiScratch
    {
        private readonly ITestOutputHelper o;
        public ZzGuiScratch(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Scratch()
        {
            var run = new Run();
            try {
            run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
            EngineLoop.RegisterScene("GuiTry", () => {
                Kit.Obj("Camera").AddComponent<tk2dCamera>();
                Kit.Obj("GLM").AddComponent<GameLogicManager>();
                Kit.Obj("TM").AddComponent<TaskManager>();
                Kit.Obj("Tut").AddComponent<TutorialsManager>();
                Kit.Obj("AM").AddComponent<AchievementManager>();
                Kit.Obj("TGM").AddComponent<TrophyGameManager>();
                Kit.Obj("EM").AddComponent<EffectManager>();
                Kit.Obj("BM").AddComponent<BoostsManager>();
                Kit.Obj("SH").AddComponent<ScheduleHelper>();
                GameGui.Build();
            });
            Player.I.CurrentLevel = 1;
            EngineLoop.LoadScene("GuiTry");
            EngineLoop.Frame();
            BoostsManager.I.LoadData(new List<int>{1}); TaskManager.I.LoadData(new LDStartCondition(), new LDEndCondition { end_condition_total = 30, end_condition_amount03 = 10, end_condition_amount02 = 20, end_condition_amount01 = 30 },
                new List<LDTask> { new LDTask { task_type = (int)TaskType.gather_food, task_amount = 5 }, new LDTask { task_type = (int)TaskType.remove_stone, task_amount = 1 } });
            o.WriteLine(run.Do("wait 1", "screen"));
            o.WriteLine(run.Do("click StartPanel/ButtonOk", "wait 1", "screen"));
            o.WriteLine(run.Do("click StartMessage/ButtonOk", "wait 12", "screen"));
            o.WriteLine("scale " + AppTimer.I.gameTimeScale + " stars " + Player.I.currStarsAmount);
            o.WriteLine(run.Do("click ButtonPause", "screen", "click PausePanel/ButtonSettings", "screen", "click SettingsPanel/ButtonOk", "screen"));
            o.WriteLine(run.Do("click PausePanel/ButtonContinue", "wait 1"));
            o.WriteLine("scale " + AppTimer.I.gameTimeScale);
            } finally { o.WriteLine(string.Join("\n", EngineLoop.Errors)); EngineLoop.Errors.Clear(); run.Dispose(); }
        }
    }
}
