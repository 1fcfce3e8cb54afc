using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SsInboundController.ControllerSSIB;
using Xunit;

namespace Tests.Inbound
{
    /// <summary>
    /// Shares the collection name with the LRRP tests so xUnit never runs them in parallel; both
    /// drive process-wide singletons.
    /// </summary>
    [Collection("Lrrp")]
    public class SurveyCountdownTests
    {
        [Fact]
        public void AnEarlyStopDropsTheSecondsLeft()
        {
            // The controller is a singleton: its radio list is saved here and put back in finally
            // so later tests see the list they expect.
            SsibController controller = SsibController.Instance;
            List<RadioController> radios = controller.RadioList;
            int finished = -1;
            SsibController.TimeFinishedDelegate onFinished = requester => finished = requester;
            controller.RadioList = new List<RadioController>();
            controller.OnTimeFinished += onFinished;
            try
            {
                // A later Connect restarts the working timer: seconds left would end a phantom
                // survey with its stops and the completion message.
                controller.WorkDuring = 25;
                // Requester 0 must be passed through to OnTimeFinished unchanged, and the stop
                // must zero WorkDuring.
                controller.SendTriggeredStopToList(0);
                Assert.Equal(0, finished);
                Assert.Equal(0, controller.WorkDuring);
            }
            finally
            {
                controller.OnTimeFinished -= onFinished;
                controller.RadioList = radios;
            }
        }

        [Fact]
        public void TheRadioListChangesWhileTheTimerWalksIt()
        {
            SsibController controller = SsibController.Instance;
            List<RadioController> radios = controller.RadioList;
            controller.RadioList = new List<RadioController>();
            // An exception on the worker thread would not fail the test by itself, so it is
            // captured and asserted on the test thread.
            Exception failure = null;
            // The timeout timer walks the list every second while a survey start sets it.
            var walker = new Thread(() =>
            {
                try
                {
                    // 300 ticks give the list many chances to be replaced in the middle of a walk.
                    for (int i = 0; i < 300; i++)
                    {
                        controller.FSMRadio(RadioController.EventsFSM.Tick);
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            try
            {
                controller.SetRadioList(new ArrayList(Enumerable.Range(1, 20).ToArray()));
                walker.Start();
                // The list is replaced for as long as the walker runs, alternating between 1..20
                // and 2..21 so every replacement changes the contents.
                for (int i = 0; walker.IsAlive; i++)
                {
                    controller.SetRadioList(new ArrayList(Enumerable.Range(1 + i % 2, 20).ToArray()));
                }
                Assert.Null(failure);
            }
            finally
            {
                controller.RadioList = radios;
            }
        }
    }
}
