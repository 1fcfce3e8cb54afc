using System.Collections.Generic;
using SsInboundController.ControllerSSIB;
using Xunit;

namespace Tests.Inbound
{
    [Collection("Lrrp")]
    public class SurveyCountdownTests
    {
        [Fact]
        public void AnEarlyStopDropsTheSecondsLeft()
        {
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
    }
}
