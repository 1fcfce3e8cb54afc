namespace PELRAVEL
{
    /// <summary>
    /// 版本类型码
    /// </summary>
    public enum SSLTypeCode
    {
        /// <summary>
        /// 单机版
        /// </summary>
        SSLTYPE_NONE = 0,

        /// <summary>
        /// SSL无认证类型
        /// </summary>
        SSLTYPE_NO_AUTH = 1,

        /// <summary>
        ///  SSL单向认证类型
        /// </summary>
        SSLTYPE_SERVER_AUTH = 2,

        /// <summary>
        /// SSL双向认证类型
        /// </summary>
        SSLTYPE_MUTUAL_AUTH = 3,
    }

    /// <summary>
    ///    错误码定义
    /// </summary>
    public enum CllCode
    {
        // 成功
        CLL_SUCCESS = 0,

        // 服务器内部错误
        CLL_SERVER_ERROR = 1,

        // 服务器关闭
        CLL_SERVER_DOWN = 2,

        // 无许可
        CLL_NO_LICENSE_AVAILABLE = 3,

        // 一般错误
        CLL_ERROR = 4,

        // 客户请求的机器码与授权机器个数不符
        CLL_DEVICEID_MISMATCH = 5,

        // 用户的添加记录的字段长度和字段取值不合法 
        CLL_HOSTID_LENGTH_EROR = 6,

        // 配置文件中SSL证书文件不存在。     
        CLL_SSL_CERTIFICATE_FILE_NOT_FOUND = 7,

        // 配置文件中SSL CA证书错误        
        CLL_SSL_CACERT_ERROR = 8,

        // 配置文件中SSL 本地证书错误        
        CLL_SSL_LOCALCERT_ERROR = 9,

        // 配置文件中SSL 证书、私钥加载错误，可能证书有错，也可能证书与私钥不匹配       
        CLL_SSL_CERTLOAD_ERROR = 10,

        //  建立到服务器SSL连接失败       
        CLL_SSL_CONNECT_ERROR = 11,
    }

    /// <summary>
    /// Adds three counts to the inherited feature record; no rule tying them together is enforced
    /// here.
    /// </summary>
    public class FeatureInfoCount : FeatureInfo
    {
        /// <summary>
        /// Total licence count for the feature, per the opening description; it is not checked
        /// against the available or overage counts.
        /// </summary>
        public int featureCount;

        /// <summary>
        /// Licences still available. Nothing here stops it from going negative or exceeding the
        /// total.
        /// </summary>
        public int featureAvailableCount;

        /// <summary>
        /// Overage count for the feature, held alongside total and available.
        /// </summary>
        public int featureOverageCount;
    }
}
