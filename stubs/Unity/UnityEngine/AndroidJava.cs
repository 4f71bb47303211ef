// Stand-in for UnityEngine's AndroidJavaObject/AndroidJavaClass: static calls go to the Java-side stand-in (JavaSide).
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        readonly string mClassName;
        /// <summary>
        /// Only keeps the class name; Unity's constructor creates a Java object.
        /// </summary>
        public AndroidJavaObject(string className) { mClassName = className; }
        public void CallStatic(string methodName, params object[] args) { JavaSide.CallStatic(mClassName, methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return JavaSide.CallStatic<ReturnType>(mClassName, methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
