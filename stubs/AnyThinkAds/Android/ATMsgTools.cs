// Stand-in for the AnyThink SDK's plugin message tool (ATMsgTools): printLogI writes to the log, as Android's Log.i would.
using UnityEngine;

namespace AnyThinkAds.Android
{
    public class ATMsgTools
    {
        public void printLogI(string msg)
        {
            Debug.Log(msg);
        }
    }
}
