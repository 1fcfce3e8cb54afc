/*
 * Tracks one radio's registration through a four-state machine and raises TriggeredRequest or
 * StopRequest with the radio id when a request must be resent. Callers feed events into
 * FSMETreatEvent. Tick advances both counters, and each waiting state resends its request when its
 * counter reaches 180 ticks, then restarts the count. An MNISError is applied before the state
 * switch, which forces Deregistered and clears both counters.
 */
using System;

namespace SsInboundController.ControllerSSIB
{
    [Serializable]
    public class RadioController
    {
        /// <summary>
        ///     Timeout para envio de TriggeredRequest para um rádio registrado.
        /// </summary>
        public const int TIMEOUT_TRIGGERED_REQUEST = 180;

        /// <summary>
        ///     Timeout para envio de TriggeredStop para um rádio registrado.
        /// </summary>
        public const int TIMEOUT_STOP_REQUEST = 180;

        /// <summary>
        /// Handlers receive the id as its decimal string, built by ID.ToString().
        /// </summary>
        public delegate void ActionsDelegate(string id);

        /// <summary>
        /// Both events are invoked without a null check, so a handler must be subscribed before a
        /// waiting state can time out.
        /// </summary>
        public event ActionsDelegate TriggeredRequest;
        public event ActionsDelegate StopRequest;

        private int _id;
        /// <summary>
        /// Counts Tick events since entering TryingToRegister or since the last resend; only Tick
        /// increments it.
        /// </summary>
        private int _tickTriggeredRequest;
        /// <summary>
        /// Counts Tick events since entering TryingToDeregister or since the last stop resend.
        /// </summary>
        private int _tickStopRequest;
        private StatesFSM _state;

        public RadioController(int id)
        {
            _id = id;
            _tickStopRequest = 0;
            _tickTriggeredRequest = 0;
            // A new radio starts Deregistered and needs a TriggeredRequest event to begin
            // registering.
            _state = StatesFSM.Deregistered;
        }

        public int TickStopRequest
        {
            get
            {
                return _tickStopRequest;
            }

            set
            {
                _tickStopRequest = value;
            }
        }

        public int TickTriggeredRequest
        {
            get
            {
                return _tickTriggeredRequest;
            }

            set
            {
                _tickTriggeredRequest = value;
            }
        }

        public StatesFSM State
        {
            get
            {
                return _state;
            }

            // Setting State directly skips the counter resets that the machine's own transitions
            // perform.
            set
            {
                _state = value;
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public enum StatesFSM
        {
            Registered,
            TryingToRegister,
            Deregistered,
            TryingToDeregister,
        }

        public enum EventsFSM
        {
            Tick,
            Stop,
            RequestAnswer,
            StopAnswer,
            TriggeredRequest,
            MNISError,
            TriggeredReport
        }

        public void FSMETreatEvent(EventsFSM evts)
        {
            String id;
            if (evts == RadioController.EventsFSM.Tick)
            {
                _tickTriggeredRequest++;
                _tickStopRequest++;
            }

            // Logs the state before this event changes it, after any Tick increment.
            System.Console.WriteLine(_state.ToString());

            // Handled before the switch, so the switch then sees Deregistered, where only
            // TriggeredRequest has an effect; an MNISError therefore never causes a resend.
            if (evts == RadioController.EventsFSM.MNISError)
            {
                State = RadioController.StatesFSM.Deregistered;
                _tickStopRequest = 0;
                _tickTriggeredRequest = 0;
            }

            switch (_state)
            {
                case RadioController.StatesFSM.Registered:
                    if (evts == RadioController.EventsFSM.Stop)
                    {
                        // Apart from MNISError, only Stop leaves Registered; the stop counter
                        // restarts so the first resend comes 180 Ticks later.
                        State = RadioController.StatesFSM.TryingToDeregister;
                        _tickStopRequest = 0;
                    }
                    break;
                case RadioController.StatesFSM.TryingToRegister:
                    // Either an answer or a report counts as confirmation.
                    if ((evts == RadioController.EventsFSM.RequestAnswer) || (evts == RadioController.EventsFSM.TriggeredReport))
                    {
                        State = RadioController.StatesFSM.Registered;
                    }
                    else if (evts == RadioController.EventsFSM.Stop)
                    {
                        // A Stop while registering abandons the attempt without raising
                        // StopRequest.
                        State = RadioController.StatesFSM.Deregistered;                        
                    }
                    else if (_tickTriggeredRequest == RadioController.TIMEOUT_TRIGGERED_REQUEST)
                    {
                        
                        // The test is equality: after entering this state with 0, the 180th Tick
                        // resends the request and the count starts again. It is checked on any
                        // other event too, but only Tick moves the counter.
                        _tickTriggeredRequest = 0;
                        id = ID.ToString();
                        TriggeredRequest.Invoke(id);
                    }
                    break;
                case RadioController.StatesFSM.Deregistered:
                    if (evts == RadioController.EventsFSM.TriggeredRequest)
                    {
                        // The counter restarts so the first resend comes 180 Ticks after this
                        // event.
                        State = RadioController.StatesFSM.TryingToRegister;
                        _tickTriggeredRequest = 0;
                    }
                    break;
                case RadioController.StatesFSM.TryingToDeregister:
                    if (_tickStopRequest == RadioController.TIMEOUT_STOP_REQUEST)
                    {
                        _tickStopRequest = 0;
                        System.Console.WriteLine("Stop Send");
                        id = ID.ToString();
                        // Resends the stop every 180 Ticks until a StopAnswer moves the radio to
                        // Deregistered.
                        StopRequest(id);
                    }
                    if (evts == RadioController.EventsFSM.StopAnswer)
                    {
                        State = RadioController.StatesFSM.Deregistered;
                    }
                    break;
                
            }
        }
    }
}
