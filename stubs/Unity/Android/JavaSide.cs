// Stands in for the Android Java side of the game (com.alvara.U3Dhelper.U3dPlugin): billing, sign-in, sound,
// billboard and exit answer through UnitySendMessage; GetModel/GetDevice give this machine's values.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JavaSide
    {
        const string PluginClass = "com.alvara.U3Dhelper.U3dPlugin";
        const string Helper = "AlvaraHelper";

        static bool mPayNext;

        /// <summary>Only for tests: the next U3dPay answers paid ("0|productId") instead of unpaid.</summary>
        public static void PayNextPurchase()
        {
            mPayNext = true;
        }

        public static void CallStatic(string className, string method, object[] args)
        {
            Call(className, method, args);
        }

        public static T CallStatic<T>(string className, string method, object[] args)
        {
            object result = Call(className, method, args);
            return result == null ? default(T) : (T)result;
        }

        static object Call(string className, string method, object[] args)
        {
            if (className != PluginClass)
                throw new Exception("class not found: " + className);
            args = args ?? new object[0];
            Console.WriteLine("[java] " + method + "(" + string.Join(", ", args) + ")");
            Console.Out.Flush();
            switch (method)
            {
                case "U3dPay":
                    Player.SendMessageFromJava(Helper, "U3dPayInfoCallBack", (mPayNext ? "0|" : "1|") + args[0]);
                    mPayNext = false;
                    break;
                case "QQLogin":
                    Player.SendMessageFromJava(Helper, "GetUserInfoCallBack", SignInUser("SNSQQ"));
                    break;
                case "WeiXiLogin":
                    Player.SendMessageFromJava(Helper, "GetUserInfoCallBack", SignInUser("WeChat"));
                    break;
                case "U3dgetMusic":
                    Player.SendMessageFromJava(Helper, "U3dgetMusicCallBack", "1");
                    break;
                case "BillboardRequest":
                    Player.SendMessageFromJava(Helper, "U3DISBillboardCallBack", "1");
                    break;
                case "U3dexit":
                    Player.SendMessageFromJava(Helper, "U3DExitFunCallBack", "1");
                    break;
                case "GetModel":
                    return RuntimeInformation.OSDescription;
                case "GetDevice":
                    return Environment.MachineName;
            }
            // A method name with no case here does nothing and gives null, whereas a Unity JNI
            // call to a Java method that does not exist throws.
            return null;
        }

        static string SignInUser(string type)
        {
            JsonNode user = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "signin-user.json")));
            user["type"] = type;
            return user.ToJsonString();
        }
    }
}
