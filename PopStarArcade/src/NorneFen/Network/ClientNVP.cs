using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace NorneFen.Network
{
    /// <summary>
    /// Posts each request as name-value pairs ("packet" = its code, then each public field of its data; arrays and
    /// objects as JSON) to serverAddress and fills the response data from the JSON reply by field name.
    /// </summary>
    public class ClientNVP : NetworkClient
    {
        /// <summary>
        /// The game server's URL (a setting); empty: every request fails with CONNECTION.
        /// </summary>
        public string serverAddress = "";

        static readonly JsonSerializerOptions sJsonOptions = new JsonSerializerOptions { IncludeFields = true };

        public override void Send<TReq, TRes>(RequestPacketBase<TReq, TRes> request)
        {
            if (string.IsNullOrEmpty(serverAddress))
                request.Fail(ErrorCode.CONNECTION, "No server address");
            else
                StartCoroutine(Post(request));
        }

        IEnumerator Post<TReq, TRes>(RequestPacketBase<TReq, TRes> request)
            where TReq : PacketDataBase, new() where TRes : ResponsePacketDataBase, new()
        {
            WWWForm form = new WWWForm();
            form.AddField("packet", request.packetType);
            foreach (FieldInfo field in typeof(TReq).GetFields())
            {
                object value = field.GetValue(request.packetData);
                form.AddField(field.Name, value == null ? "" : value is string || value.GetType().IsPrimitive
                    ? Convert.ToString(value, CultureInfo.InvariantCulture) : JsonSerializer.Serialize(value, field.FieldType, sJsonOptions));
            }

            WWW www = new WWW(serverAddress, form);
            yield return www;

            TRes data = new TRes();
            try
            {
                if (www.error != null)
                    throw new Exception(www.error);
                foreach (JsonProperty property in JsonDocument.Parse(www.text).RootElement.EnumerateObject())
                {
                    // A response's own error enum hides the int errorCode: both get the number.
                    foreach (FieldInfo field in typeof(TRes).GetFields())
                    {
                        if (field.Name == property.Name)
                            field.SetValue(data, property.Value.Deserialize(field.FieldType, sJsonOptions));
                    }
                }
            }
            catch (Exception e)
            {
                data = new TRes();
                data.SetError(ErrorCode.CONNECTION, e.Message);
            }
            request.Receive(data);
        }
    }
}
