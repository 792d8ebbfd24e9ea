using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RunTests : Play
{
    readonly ITestOutputHelper o;
    public RunTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Debug1()
    {
        Start();
        Until(() => Data.token != "");
        Click("LoadoutView.StartGame");
        Host.Step(3);
        Runner r = Runner.instance;
        for (int i = 0; i < 40; i++)
        {
            o.WriteLine($"{Time.frameCount} life={r.lifePoint} alie={r.Alie.transform.position} xiaoji={r.Xiaoji.transform.position} grounded={r.IsAlieGrounded} map={MapKeeper.instance.mapRoot.position} score={MapKeeper.instance.score} coins={r.coinNumber} state={r.GetAlieState()}");
            Host.Step(15);
        }
        NoErrors();
    }
}
