// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and, behind it, the
// operator's Android SDK (billing, ads, analytics, complaint and WeChat screens, quit dialog).
// It is a plain stand-in: each call is printed; the switches (*_Function, TouShu_Ctl) answer 1;
// TouShuQQEmail answers a placeholder contact line; QuitGame quits the application; a purchase
// (Pay) answers unpaid by sending OnBillingFinish "0" to the object UICommunicator, as the SDK
// does with UnitySendMessage. Only a test's own call (AnswerNextPurchasePaid) makes it answer
// paid. At start it sends placeholder phone information and the official-account server's LINKURL, CODEURL and CHECKURL to
// UICommunicator: the server OFFICIAL_ACCOUNT_SERVER names, else the stand-in's on this machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("activity") : default(T);
        public void Call(string methodName, params object[] args) => OperatorSdk.Call(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)OperatorSdk.Call(methodName, args, typeof(T));
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class OperatorSdk
    {
        public const string PlaceholderContact = "客服QQ: 10000  邮箱: service@example.com";
        static bool answerPaid;
        static readonly Dictionary<string, int> switches = new Dictionary<string, int>();

        // Stand-in-only, for tests: the next purchase answers paid.
        public static void AnswerNextPurchasePaid() => answerPaid = true;
        // Stand-in-only, for tests: a switch answers this value until the world is reset.
        public static void SetSwitch(string name, int value) => switches[name] = value;

        internal static void Reset()
        {
            answerPaid = false;
            switches.Clear();
        }

        internal static void Started()
        {
            string server = Environment.GetEnvironmentVariable("OFFICIAL_ACCOUNT_SERVER");
            if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:8555";
            Send("PhoneBaseInformation", "860000000000000,460000000000000,00:00:00:00:00:00,1,stand-in,stand-in,android");
            Send("LINKURL", server + "/gongzhonghao/link.php");
            Send("CODEURL", server + "/gongzhonghao/erweima.php");
            Send("CHECKURL", server + "/gongzhonghao/check.php");
        }

        // What the SDK sends the game (UnitySendMessage); the example's `sdk` command sends one too.
        public static void Send(string method, string message)
        {
            Console.WriteLine("SDK -> UICommunicator." + method + "(" + message + ")");
            Frames.Post(() => GameObject.Find("UICommunicator")?.SendMessage(method, message));
        }

        internal static object Call(string method, object[] args, Type answer = null)
        {
            Console.WriteLine("SDK> " + method + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
            if (method == "QuitGame") Application.Quit();
            if (method == "Pay")
            {
                Send("OnBillingFinish", answerPaid ? "1" : "0");
                answerPaid = false;
            }
            if (answer == typeof(int))
                return switches.TryGetValue(method, out int value) ? value : method.EndsWith("_Function") || method == "TouShu_Ctl" ? 1 : 0;
            if (answer == typeof(string)) return method == "TouShuQQEmail" ? PlaceholderContact : "";
            return answer != null && answer.IsValueType ? Activator.CreateInstance(answer) : null;
        }
    }
}
