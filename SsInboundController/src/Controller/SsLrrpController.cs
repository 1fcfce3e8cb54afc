using System;
using System.Net;
using Garlevik.Lrrp;
using Garlevik.Lrrp.Model;
using SsInboundController.Model;

namespace SsInboundController.Controller
{
    /// <summary>
    /// Classe utilizada para controlar as requisições LRRP (Location Request Response Protocol).
    /// </summary>
    public class SsLrrpController
    {
        /// <summary>
        /// Variavel estatica para instanciar SsLrrpController uma unica vez.
        /// </summary>
        private static SsLrrpController _instance;

        /// <summary>
        /// Delegate para controle dos erros (Ex: Exceptions, Erros de conexão).
        /// </summary>
        private static ErrorDelegate _errorCallBack;

        /// <summary>
        /// Delegate para controle das ações LRRP.
        /// </summary>
        private static ResponseDelegate _responseCallback;

        /// <summary>
        /// Delegate para controle das respostas LRRP.
        /// </summary>
        private static ResponseDelegate _answerCallback;

        /// <summary>
        /// Retorna a unica instância de SsLrrpController. Ao chamar essa função pela primeira vez a instancia
        /// de SsLrrpController será criada. A partir da segunda vez a instancia já criada será retonada.
        /// </summary>
        public static SsLrrpController Instance
        {
            get
            {
                // Creating the instance subscribes to the library events. Since the constructor is
                // private, this happens once, on the first read of Instance.
                if (_instance == null)
                {
                    _instance = new SsLrrpController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Retorna a instancia de Lrrp.
        /// </summary>
        private ILrrp LrrpInstance
        {
            get { return Lrrp.Instance; }
        }

        /// <summary>
        /// Retorna a porta local mapeada.
        /// </summary>
        public int LocalPort
        {
            get
            {
                return Lrrp.Instance.LocalPort;
            }
        }

        /// <summary>
        /// Construtor da classe. Associa os eventos da biblioteca Garlevik.Lrrp com a classe SsLrrpController.
        /// </summary>
        private SsLrrpController()
        {
            // Immediate and triggered reports both go to OnStatusResponse, so the single
            // _responseCallback receives both kinds. The handlers are static and read the static
            // callback fields. The answers to triggered requests and stops come with the triggered
            // reports, so these also go to OnAnswerResponse for the answer callback.
            LrrpInstance.LocationController.OnError += OnError;
            LrrpInstance.LocationController.OnImmediateReport += OnStatusResponse;
            LrrpInstance.LocationController.OnTriggerReport += OnStatusResponse;
            LrrpInstance.LocationController.OnTriggerReport += OnAnswerResponse;
        }

        /// <summary>
        /// Inicia a comunicação com a rede de repetidores.
        /// </summary>
        /// <param name="ip">Endereço IP.</param>
        public void Connect(string ip, ushort port, ErrorDelegate callback)
        {
            try
            {
                // The callback is checked only after the address passes validation. An invalid
                // address therefore reports the address error even when callback is also null.
                if (Util.IsValidIP(ip))
                {
                    if (callback == null)
                    {
                        throw new ArgumentException("Lrrp Error: Function callback null.");
                    }
                    _errorCallBack = callback;
                    LrrpInstance.LocationController.Open(IPAddress.Parse(ip), port);
                }
                else
                {
                    throw new ArgumentException("Lrrp Error: Invalid Ip Address.");
                }
            }
            catch (Exception exception)
            {
                // Any failure, including one from Open, closes the connection first. An exception
                // from Disconnect itself is discarded so the caller sees the original error.
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {
                }
                throw exception;
            }
        }

        /// <summary>
        /// Fecha a comunicação com a rede de repetidores.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (LrrpInstance != null)
                {
                    LrrpInstance.Disconnect();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs even when Disconnect fails, so stale callbacks receive no later errors or
                // reports. _answerCallback is left as it was.
                _errorCallBack = null;
                _responseCallback = null;
            }
        }

        /// <summary>
        /// Limpa a lista de IDs de rádios que a biblioteca Lrrp mantem.
        /// </summary>
        public void ClearStoredIds()
        {
            LrrpInstance.LocationController.ClearStoredIds();
        }

        /// <summary>
        /// Envia uma requisição do tipo imediata, considerando os defalts de destino.
        /// </summary>
        /// <param name="callback">Tratador de eventos que vai receber as respostas.</param>
        /// <param name="state">Identificador único.</param>
        public void SendImmediateRequest(ResponseDelegate callback, object state)
        {
            try
            {
                if (callback == null)
                {
                    throw new ArgumentNullException("Lrrp Error: Function callback null.");

                }
                // Each send replaces the one stored callback. Reports for earlier requests that
                // are still pending go to the most recent callback, each with its own state.
                _responseCallback = callback;
                LrrpInstance.LocationController.SendImmediateRequest(RequestFlags.LATITUDE | RequestFlags.LONGITUDE | RequestFlags.TIME | RequestFlags.RADIO_FREQUENCY, state);

            }
            catch (Exception ex)
            {
                // A failed send tears down the whole connection, so Connect must be called again
                // before the next request.
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {

                }
                throw ex;
            }
        }

        /// <summary>
        /// Envia uma requisição do tipo imediata, considerando o endereço IP informado.
        /// </summary>
        /// <param name="callback">Tratador de eventos que vai receber as respostas.</param>
        /// <param name="state">Identificador único.</param>
        /// <param name="ip">IP que vai receber a requisição LRRP.</param>
        public void SendImmediateRequest(ResponseDelegate callback, object state, string ip)
        {
            try
            {
                if (callback == null)
                {
                    throw new ArgumentNullException("Lrrp Error: Function callback null.");

                }
                // An invalid address sends nothing, keeps the previous callback and returns
                // without an error.
                if (Util.IsValidIP(ip))
                {
                    _responseCallback = callback;
                    LrrpInstance.LocationController.SendImmediateRequest(RequestFlags.LATITUDE | RequestFlags.LONGITUDE | RequestFlags.TIME | RequestFlags.RADIO_FREQUENCY, ip, state);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {

                }
                throw ex;
            }
        }

        /// <summary>
        /// Envia uma requisição do tipo triger, considerando os defaults de destino.
        /// </summary>
        /// <param name="interval">Intervalo de envio de mensagens do tipo triger.</param>
        /// <param name="callback">Tratador de eventos que vai receber as respostas.</param>
        /// <param name="state">Identificador único.</param>
        public void SendTriggeredRequest(int interval, ResponseDelegate callback, object state)
        {
            try
            {
                if (callback == null)
                {
                    throw new ArgumentNullException("Lrrp Error: Function callback null.");

                }
                _responseCallback = callback;
                LrrpInstance.LocationController.SendTriggeredRequest(interval, RequestFlags.LATITUDE | RequestFlags.LONGITUDE | RequestFlags.TIME | RequestFlags.RADIO_FREQUENCY, state);
            }
            catch (Exception ex)
            {
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {

                }
                throw ex;
            }
        }

        /// <summary>
        /// Envia uma requisição do tipo triger, considerando o endereço IP informado.
        /// </summary>
        /// <param name="interval">Intervalo de envio de mensagens do tipo triger.</param>
        /// <param name="callback">Tratador de eventos que vai receber as repostas.</param>
        /// <param name="answerCallback">Tratador de eventos que vai receber respostas de confirmação.</param>
        /// <param name="state">Identificador único.</param>
        /// <param name="ip">IP que vai receber a requisição LRRP.</param>
        public void SendTriggeredRequest(int interval, ResponseDelegate callback, ResponseDelegate answerCallback, object state, string ip)
        {
            try
            {
                if (callback == null)
                {
                    throw new ArgumentNullException("Lrrp Error: Function callback null.");

                }
                // answerCallback is stored without a null check and replaces any earlier one.
                if (Util.IsValidIP(ip))
                {
                    _responseCallback = callback;
                    _answerCallback = answerCallback;
                    LrrpInstance.LocationController.SendTriggeredRequest(interval, RequestFlags.LATITUDE | RequestFlags.LONGITUDE | RequestFlags.TIME | RequestFlags.RADIO_FREQUENCY, ip, state);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {

                }
                throw ex;
            }
        }

        /// <summary>
        /// Envia uma requisição para parar o stream de mensagens provindas de uma TriggeredRequest.
        /// </summary>
        /// <param name="answerCallback">Tratador de eventos que vai receber respostas de confirmação.</param>
        /// <param name="ip"> IP que vai receber a requisição LRRP.</param>
        public void SendTriggeredStop(ResponseDelegate answerCallback, string ip)
        {
            try
            {
                if (answerCallback == null)
                {
                    throw new ArgumentNullException("Lrrp Error: Function callback null.");
                }
                // Unlike the request overloads, a missing answerCallback is rejected before the
                // address is checked.
                if (Util.IsValidIP(ip))
                {
                    _answerCallback = answerCallback;
                    LrrpInstance.LocationController.SendTriggeredStop(ip);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {

                }
                throw ex;
            }
        }

        /// <summary>
        /// Tratador de eventos para receber respostas.
        /// </summary>
        /// <param name="lrrpReport">Report vindo na resposta.</param>
        /// <param name="state">Identificador único.</param>
        private static void OnStatusResponse(LrrpReport lrrpReport, object state)
        {
            try
            {
                // Exceptions thrown by the callback are swallowed so they never reach the library
                // code that raised the event.
                if (_responseCallback != null)
                {
                    _responseCallback(lrrpReport, state);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tratador de eventos para receber respostas de confirmação.
        /// </summary>
        /// <param name="lrrpReport">Report vindo na resposta.</param>
        /// <param name="state">Identificador único.</param>
        private static void OnAnswerResponse(LrrpReport lrrpReport, object state)
        {
            try
            {
                // Works like OnStatusResponse but forwards to _answerCallback.
                if (_answerCallback != null)
                {
                    _answerCallback(lrrpReport, state);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tratador de eventos para exceptions ou erros de conexão.
        /// </summary>
        /// <param name="error">Inteiro que determina o erro ocorrido.</param>
        private static void OnError(int error)
        {
            try
            {
                // error is passed on as the library's integer code without interpretation.
                if (_errorCallBack != null)
                {
                    _errorCallBack(error);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
