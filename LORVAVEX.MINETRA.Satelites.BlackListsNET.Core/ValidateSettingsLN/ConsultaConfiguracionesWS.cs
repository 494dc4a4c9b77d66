/*
 * SOAP client whose constructor fixes the endpoint from app.config before any call can be made.
 * Each of its three parameterless methods sends one document/literal wrapped request and returns
 * the service's single string result.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN
{
    /// <summary>
    /// Cliente SOAP (referencia web) del servicio de configuraciones de listas negras: la dirección
    /// del zip de las listas y los layouts de LN69 y LN69B. Su dirección es el appSetting
    /// "ConsultaConfiguracionesWS" del app.config del programa.
    /// </summary>
    [WebServiceBinding(Name = "ConsultaConfiguracionesWSSoap", Namespace = "http://tempuri.org/")]
    public class ConsultaConfiguracionesWS : SoapHttpClientProtocol
    {
        /// <summary>
        /// Key looked up in appSettings; renaming it here needs the same change in every
        /// configuration file.
        /// </summary>
        public const string UrlSetting = "ConsultaConfiguracionesWS";

        public ConsultaConfiguracionesWS()
        {
            string url = ConfigurationManager.AppSettings[UrlSetting];
            // A missing or empty setting aborts construction, so no instance ever exists with the
            // proxy's default Url.
            if (string.IsNullOrEmpty(url))
                throw new Exception("No se ha configurado la dirección del servicio " + UrlSetting + " en el archivo de configuración.");
            Url = url;
        }

        [SoapDocumentMethod("http://tempuri.org/VerificarURLCVS", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string VerificarURLCVS()
        {
            // Invoke finds the SOAP metadata by this method name, so the string must match the C#
            // method name; the first element of the response array is the return value.
            return (string)Invoke("VerificarURLCVS", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetStructureVersionFileSatLocal69", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureVersionFileSatLocal69()
        {
            return (string)Invoke("GetStructureVersionFileSatLocal69", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetStructureVersionFileSatLocal69B", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureVersionFileSatLocal69B()
        {
            return (string)Invoke("GetStructureVersionFileSatLocal69B", new object[0])[0];
        }
    }
}
