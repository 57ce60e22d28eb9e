/*
 * Holds the state of one punch-through exchange between a client and a host through a router, and
 * moves it through four numbered steps. The endpoint constructor starts step 1 with the client's
 * internal and external addresses. SetStep2 records the client ID, SetStep3 the host's addresses,
 * and SetStep4 marks the stage going back to clients; each step also sets
 * CurrentInformationDirection. The object travels as XML text through the static Serialize and
 * Deserialize helpers, which need the public read-write properties and the public parameterless
 * constructor.
 */
using System;
using System.IO;
using System.Net;

namespace WebSockets.Common.Punchthrough
{
    [Serializable]
    public class clsPunchThroughHelper
    {
        /// <summary>
        /// Builds a five-line readable summary: the ID with the current step, then the client and
        /// the host, each as a local and a remote IP:port line.
        /// </summary>
        public string GetFormatedInfo()
        {
            string Info = string.Format("Punchtrough:{0}{1} || {2}{3}", punchthroughGUID, Environment.NewLine, CurrentStep, Environment.NewLine) +
                string.Format("Client: {0} locl:[{1}:{2}]{3}", ClientID, ClientInternalIP, ClientInternalPort, Environment.NewLine) +
                string.Format("                   remt:[{0}:{1}]{2}", ClientExternalIP, ClientExternalPort, Environment.NewLine) +
                string.Format("Host: {0} locl:[{1}:{2}]{3}", HostID, HostInternalIP, HostInternalPort, Environment.NewLine) +
                string.Format("                 remt:[{0}:{1}]{2}", HostExternalIP, HostExternalPort, Environment.NewLine);
            return Info;
        }
        public string Network { 
            get;
            set;
        }

        /// <summary>
        /// Two Guid strings joined into 72 characters; only the endpoint constructor sets it.
        /// </summary>
        public string punchthroughGUID
        {
            get;
            set;
        }

        public string ClientID
        {
            get;
            set;
        }

        public string HostID
        {
            get;
            set;
        }

        public string HostExternalIP
        {
            get;
            set;
        }

        public int HostExternalPort
        {
            get;
            set;
        }

        public string HostInternalIP
        {
            get;
            set;
        }

        public int HostInternalPort
        {
            get;
            set;
        }



        public string ClientExternalIP
        {
            get;
            set;
        }
        
        public int ClientExternalPort
        {
            get;
            set;
        }
        
         public string ClientInternalIP
        {
            get;
            set;
        }
        
        public int ClientInternalPort
        {
            get;
            set;
        }
        
        
        public int CurrentStep
        {
            get;
            set;
        }
        
        /// <summary>
        /// Kept in line with CurrentStep by the constructor and the SetStep methods: step 1 is
        /// clientToRouter, 2 routerToHost, 3 hostToRouter and 4 routerToClients.
        /// </summary>
        public enumPunchthroughInformationDirection CurrentInformationDirection {
            get;
            set;
        }
        
        //ctor
        public clsPunchThroughHelper()
        {
            
        }
        
        public clsPunchThroughHelper(string _network, IPEndPoint _internalClientEndpoint, IPEndPoint _externalClientEndpoint)
        {
            punchthroughGUID = Guid.NewGuid().ToString() + Guid.NewGuid().ToString();
            CurrentStep = 1;
            CurrentInformationDirection = enumPunchthroughInformationDirection.clientToRouter;


            Network = _network;
            ClientInternalIP = _internalClientEndpoint.Address.MapToIPv4().ToString();
            ClientInternalPort = _internalClientEndpoint.Port;
            ClientExternalIP = _externalClientEndpoint.Address.MapToIPv4().ToString();
            ClientExternalPort = _externalClientEndpoint.Port;
        }

        public void SetStep2(string _clientID){
            CurrentStep = 2;
            CurrentInformationDirection = enumPunchthroughInformationDirection.routerToHost;
            ClientID = _clientID;
        }
        /// <summary>
        /// Fills in the host half using the same IPv4 mapping as the constructor; the client fields
        /// set earlier are left as they are.
        /// </summary>
        public void SetStep3(string _hostID, IPEndPoint _internalHostEndpoint, IPEndPoint _externalHostEndpoint){
            CurrentStep = 3;
            CurrentInformationDirection = enumPunchthroughInformationDirection.hostToRouter;
            HostID = _hostID;
            HostInternalIP = _internalHostEndpoint.Address.MapToIPv4().ToString();
            HostInternalPort = _internalHostEndpoint.Port;
            HostExternalIP = _externalHostEndpoint.Address.MapToIPv4().ToString();
            HostExternalPort = _externalHostEndpoint.Port;
        }
        
        public void SetStep4(){
            CurrentStep = 4;
            CurrentInformationDirection = enumPunchthroughInformationDirection.routerToClients;
        }

        /// <summary>
        /// Any failure during XML serialization, for example a type XmlSerializer cannot handle, is
        /// caught and returned as null.
        /// </summary>
        public static string Serialize<T>(T input)
        {
            try
            {
                var xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
                var sw = new StringWriter();

                using (var writer = System.Xml.XmlWriter.Create(sw))
                {
                    xs.Serialize(writer, input);
                    return sw.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike Serialize, this lets errors propagate. DTDs in the input are rejected, and no
        /// XmlResolver is set.
        /// </summary>
        public static T Deserialize<T>(string input) where T : class
        {
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
            var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };

            using (StringReader sr = new StringReader(input))
            using (var reader = System.Xml.XmlReader.Create(sr, settings))
            {
                return (T)ser.Deserialize(reader);
            }
        }
    }
}
