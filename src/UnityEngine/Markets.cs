/*
 * Lists the market values that can be chosen on timepost_add; timepost turns the chosen value into
 * its name string and posts it with every timing report.
 */
using UnityEngine;

namespace UnityEngine
{
    public enum Markets
    {
        Google_Play_BANNER,
        Amazon_PRO,
        Amazon_BANNER,
        Amazon_SDK,
        Windows_Phone_PRO,
        BlackBerry_PRO,
        Samsung_PRO,
        Samsung_BANNER,
        Opera_PRO,
        Opera_BANNER,
        Nokia_X_BANNER,
        IOS_PRO,
        MAC_PRO,
        HiApk_BANNER,
        Lenovo_BANNER,
        Tencent_BANNER,
        m_163_BANNER,
        Nduoa_BANNER,
        m_91_BANNER,
    }
}
