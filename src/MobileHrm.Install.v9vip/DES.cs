using System.Security.Cryptography;

namespace MILELOR.V9VIP.Install
{
    /// <summary>
    /// TDes算法模式
    /// </summary>
    enum TDesMode { dmEncry, dmDecry }
}
