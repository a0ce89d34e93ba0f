// Rules the UI jobs rest on: hierarchy walks while the action moves or destroys children; recycled views;
// work handed to the main thread.
using System.Collections.Generic;
using System.Threading;
using NorreVia;
using TorlaDex;
using UnityEngine;
using Xunit;

namespace Tests.UI
{
    public class RuleTests : EngineRun
    {
        [Fact]
        public void WalksVisitEachChildOnceWhileTheActionMovesOrDestroysIt()
        {
            var panel = new GameObject("panel");
            var bin = new GameObject("bin");
            // Four children, c0 to c3, each get one grandchild, g0 to g3.
            for (int i = 0; i < 4; i++) { var c = new GameObject("c" + i); c.transform.SetParent(panel.transform); new GameObject("g" + i).transform.SetParent(c.transform); }
            var seen = new List<string>();
            // The action moves c1 into bin and destroys c2 while the walk is running.
            panel.transform.ForEachOnlyChildren(t => { seen.Add(t.name); if (t.name == "c1") t.SetParent(bin.transform); if (t.name == "c2") Object.DestroyImmediate(t.gameObject); });
            // Depth-first, each child is followed by its grandchild; g1 is still visited after c1
            // moves, g2 is skipped because c2 was destroyed, and panel itself is never passed in.
            Assert.Equal(new[] { "c0", "g0", "c1", "g1", "c2", "c3", "g3" }, seen);
            seen.Clear();
            panel.transform.ForEachOnlyChildren(t => seen.Add(t.name), SearchStrategy.BreadthFirst);
            // Breadth-first over what remains gives both children before any grandchild.
            Assert.Equal(new[] { "c0", "c3", "g0", "g3" }, seen);
            seen.Clear();
            // From g0 the parent walk goes upward, c0 then panel, and leaves out g0 itself.
            panel.transform.GetChild(0).GetChild(0).ForEachParent(t => seen.Add(t.name));
            Assert.Equal(new[] { "c0", "panel" }, seen);
        }

        [Fact]
        public void RecoveredViewsAreReusedByTheirTemplate()
        {
            // The template is made inactive first; copies are then created from it under panel.
            var template = Ui.Add<GalbevelUIView>("item", null);
            template.gameObject.SetActive(false);
            var panel = Ui.Node("panel");
            var a = template.CreateNew<GalbevelUIView>(panel.transform);
            a.OnPointerClickEvent += (s, e) => { };
            // Recovery takes a out of panel, and the next CreateNew hands back that same instance
            // instead of a new one; with nothing left to reuse, the following call makes a new c.
            a.Recovery();
            Assert.Equal(0, panel.transform.childCount);
            var b = template.CreateNew<GalbevelUIView>(panel.transform);
            Assert.Same(a, b);
            var c = template.CreateNew<GalbevelUIView>(panel.transform);
            Assert.NotSame(b, c);
            // Deleting a copy must not destroy its template, which is checked one frame later
            // through Unity's overloaded null comparison.
            c.Delete();
            Frames(1);
            Assert.True(template != null);
        }

        [Fact]
        public void MainThreadRunsQueuedWorkAtTheNextFrame()
        {
            int updates = 0, ranOn = -1, main = Thread.CurrentThread.ManagedThreadId;
            MainThread.OnUpdateEvent += (s, e) => updates++;
            // Invok called from a worker only queues the action: after Join it still has not run.
            var worker = new Thread(() => MainThread.Invok(() => ranOn = Thread.CurrentThread.ManagedThreadId));
            worker.Start(); worker.Join();
            Assert.Equal(-1, ranOn);
            // Within three frames the queued action runs on the test's own thread, and the update
            // event fires once per frame, three times in all.
            Frames(3);
            Assert.Equal(main, ranOn);
            Assert.Equal(3, updates);
        }
    }
}
