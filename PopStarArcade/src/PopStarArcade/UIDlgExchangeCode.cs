/*
 * Redemption-code dialog. OnClickPurchase checks that the typed code is non-empty and exactly 10
 * characters, fills the request fields and starts ExchangeCodeXXX. That coroutine posts a JSON
 * "para" field signed with an MD5 hash. A reply of "0" or "-1" is a rejection, and any other reply
 * is a coin count added to the coin item. Each outcome writes tipsLabel and starts WaitForSeconds,
 * which restores the prompt after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;

using NorneFen;
using NorneFen.SNS;
using NorneFen.UI;

namespace PopStarArcade
{
    public class UIDlgExchangeCode : UIDialogBase
    {
        [NonSerialized]
        public string exchangeCode;
        public UILabel inputCode;
        public UILabel labelTitle;
        

        public int type;
        /// <summary>
        /// Set in Awake to the most recently awakened dialog.
        /// </summary>
        public static UIDlgExchangeCode cdKey;
        public UILabel tipsLabel;

        private string gameID;
        private string channelID;
        private string device;
        private string os;
        private string version;
        private string cdkey;
        private string timeStamp;
        
        protected override void Awake()
        {
            cdKey = this;
            // labelTitle is optional; the title key depends on whether SNS is in dummy mode.
            if (labelTitle)
            {
                if (SNSManager.instance.isDummy)
                    labelTitle.text = LocalizationManager.instance.Get("Dialog/ExchangeCode/Title");
                else
                    labelTitle.text = LocalizationManager.instance.Get("Dialog/ExchangeCode/TitleSNS");
            }
        }
        
        /// <summary>
        /// Overriding without calling base.Start means the base Start logic does not run for this
        /// dialog.
        /// </summary>
        protected override void Start()
        {
        }
        public void OnClickPurchase()
        {
            AlvaraHelper.U3DEventCount("点击“兑换码”后，点击“领取”的次数");
			string cdkey = inputCode.text;

            if (cdkey == string.Empty)
            {
                tipsLabel.text = "兑换码不能为空";
                tipsLabel.color = new Color(255, 0, 0);
                StartCoroutine(WaitForSeconds());
                return;
            }

            // Length counts characters, including spaces: "ABCDE12345" passes, "ABCDE1234" does
            // not.
            if (cdkey.Length != 10)
            {
                tipsLabel.text = "您输入的兑换码位数错误";
                tipsLabel.color = new Color(255, 0, 0);
                StartCoroutine(WaitForSeconds());
                return;
            }
            // These request fields are fixed; only cdkey and timeStamp differ between calls.
            gameID = "GAME_ID_PLACEHOLDER";
            channelID = "zy320";
            device = "EC852FCF1CE21";
			os = "android";
            version = "1.0.0";
            this.cdkey = cdkey;
            timeStamp = GetTimeStamp();
            StartCoroutine(ExchangeCodeXXX(gameID, channelID, device,os, version, cdkey, timeStamp));
        }

        public IEnumerator ExchangeCodeXXX(string gameID, string channelID, string device, string os, string gameVersion, string cdkey, string timeStamp)
        {
            string url = "http://exchange.example/cdkey3/cdkey3/cdkey3in.php";
            // The signature covers gameID, channelID, device and cdkey plus the fixed suffix, in
            // that order; os, version and timestamp are not part of it.
            string str = gameID + channelID + device + cdkey + "SIGN_SALT_PLACEHOLDER";
            string md5 = ReturnMD5(str);
			// The body has the form {"data":{gameID, channelID, device, devicetype, gameVersion,
			// cdkey, ts},"sign":md5}, with every value sent as a string.
			string para = "{\"data\":{\"gameID\":\"" + gameID + "\",\"channelID\":\"" + channelID + "\",\"device\":\"" + device + "\",\"devicetype\":\"" + os + "\"" + ','
                + "\"gameVersion\":\"" + gameVersion + "\",\"cdkey\":\"" + cdkey + "\",\"ts\":\"" + timeStamp +
                        "\"},\"sign\":\"" + md5 + "\"}";
			Logger.Log(para);
			WWWForm form = new WWWForm();
			form.AddField("para", para);
			WWW www = new WWW(url, form);
			// Yielding the WWW suspends the coroutine until the request completes.
			yield return www;

            // A null error means the transfer succeeded; the body text then decides the outcome.
            if (www.error == null)
            {
                if (www.text.Equals("0"))
                {
                    Logger.Log("Restult: 0");
                    tipsLabel.text = "您输入的兑换码已无效";
                    tipsLabel.color = new Color(255, 0, 0);
                    StartCoroutine(WaitForSeconds());
                }
                else if (www.text.Equals("-1"))
                {
                    Logger.Log("Restult: -1");
                    tipsLabel.text = "兑换码验证不通过!";
                    tipsLabel.color = new Color(255, 0, 0);
                    StartCoroutine(WaitForSeconds());
                }
                else
                {
                    Logger.Log("Restult:" + www.text);
                    tipsLabel.text = "你成功兑换金币数:" + www.text + "个";
                    tipsLabel.color = new Color(255, 0, 0);
                    StartCoroutine(WaitForSeconds());
                    // The body is shown first and then parsed as the number of coins added to
                    // coinItem.
                    int rewardCoin = int.Parse(www.text);
                    ItemTemplate item = ItemManager.instance.coinItem.itemTemplate;
                    ItemManager.instance.AddItem(item, rewardCoin);
                }

            }
            else
            {
                Debug.Log("not done:" + www.error);
                tipsLabel.text = "请连接网络！";
                tipsLabel.color = new Color(255, 0, 0);
                StartCoroutine(WaitForSeconds());
            }
        }

        public string GetTimeStamp()
        {
            // Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fraction, so
            // 90.6 s becomes "91".
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }
       

        IEnumerator WaitForSeconds()
        {
            // After two seconds the message and colour go back to the input prompt, whatever was
            // shown before.
            yield return new WaitForSeconds(2f);
            tipsLabel.text = "请在下方白框中输入兑换码\n然后点击领取按钮取回";
            tipsLabel.color = new Color(255, 255, 255);
        }

        //生成MD5值
        public string ReturnMD5(string s)
        {
            MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(s);
            var MD5Bytes = md5CSP.ComputeHash(inputBytes);
            md5CSP.Clear();
            string MD5Msg = string.Empty;
            for (int i = 0; i < MD5Bytes.Length; i++)
            {
                // Converts each hash byte to lowercase hex, padded to two digits, so 0x0A becomes
                // "0a". Sixteen bytes give 32 characters, so the final PadLeft changes nothing.
                MD5Msg += Convert.ToString(MD5Bytes[i], 16).PadLeft(2, '0');
            }
            return MD5Msg.PadLeft(32, '0');
        }
        //给单机玩家添加金币
        public void AddExchangeCoin(int coins)
        {
            // Uses singleCoinItem, while AddExchangeDiamond uses snsCoinItem; ExchangeCodeXXX
            // credits coinItem directly.
            ItemTemplate item = ItemManager.instance.singleCoinItem.itemTemplate;
            ItemManager.instance.AddItem(item, coins);
        }

        //给SNS玩家添加奖励
        public void AddExchangeDiamond(int coins)
        {
            ItemTemplate item = ItemManager.instance.snsCoinItem.itemTemplate;
            ItemManager.instance.AddItem(item, coins);
        }
    }
}
