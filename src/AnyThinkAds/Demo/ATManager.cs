/*
 * Keeps static shared state for the demo: loadToolsPlugins creates the message tool and then calls
 * init, which builds the SDK client once.
 */
using AnyThinkAds.Android;
using AnyThinkAds.Api;
using UnityEngine;

namespace AnyThinkAds.Demo
{
    public class ATManager
    {
        /**插件交互对象*/
        public static ATMsgTools msgTools;

        private static ATSDKAPIClient sdkInitHelper;
        public static ATNativeAdView anyThinkNativeAdView;

        public static void loadToolsPlugins()
        {
            msgTools = new ATMsgTools();
            init();
        }
        

        //////////////////////////////////  manager-Event初始化 //////////////////////////////////////////
        public static void printLogI(string msg)
        {
            // Requires loadToolsPlugins to have run first, because msgTools is only assigned
            // there.
            msgTools.printLogI(msg);
        }
        
        public static void init()
        {
            Print.Log("manager init---->");

            // The null check makes repeated init calls keep the existing client.
            if (sdkInitHelper == null)
            {
                sdkInitHelper = new ATSDKAPIClient();   
            }
        }
        
        ///////////////////////////////////////    manager-Event初始化 ////////////////////////////////////

    }
}
