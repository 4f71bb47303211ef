using System;
using System.Reflection;

namespace NorneFen.Network
{
    public class ResponsePacketDataBase : PacketDataBase
    {
        public int errorCode;
        public string errorString;

        /// <summary>
        /// Marks a failed request; a response's own error enum (a `new errorCode` field) gets its Failed value.
        /// </summary>
        public void SetError(ErrorCode code, string error)
        {
            errorCode = (int)code;
            errorString = error;
            foreach (FieldInfo field in GetType().GetFields())
            {
                if (field.Name == "errorCode" && field.FieldType.IsEnum)
                    field.SetValue(this, Enum.Parse(field.FieldType, "Failed"));
            }
        }
    }
}
