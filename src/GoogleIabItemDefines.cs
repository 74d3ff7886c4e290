/*
 * Data classes for store items, each built from a JSON string via Json.Deserialize into a
 * string-keyed dictionary. Only the listed keys are read. A missing key throws
 * KeyNotFoundException, and a value that is not a string throws InvalidCastException.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleIabItemDefines
{
    /**
     * Maintains the siku detail.
     * Parses SkuDetail json string from native code to class object.
     */
    public class SkuDetails
    {
        public string mSku;
        public string mType;
        public string mPrice;
        public string mTitle;
        public string mDescription;

        //JSON(载荷参考返回值'SkuDetails'类型)
        public static SkuDetails CreateFromJson(string jsonString)
        {
            Dictionary<string, object> jsonInfo = (Dictionary<string, object>)Json.Deserialize(jsonString);
            // Only productId and price are read, so mType, mTitle and mDescription stay null.
            SkuDetails instance = new SkuDetails()
            {
                mSku = (string)jsonInfo["productId"],
                mPrice = (string)jsonInfo["price"],
            };

            return instance;
        }
    }

    /**
     * Maintains the purchase infomation
     * Parses purchase json string from native code to class object.
     */
    public class Purchase
    {
        public string mSku;
        public string mDeveloperPayload;
        public string mToken;

        //JSON(载荷参考返回值'PURCHASE'部分)
        public static Purchase CreateFromJson(string jsonString)
        {
            Debug.Log("Purchase CreateFromJson:" + jsonString);
            Dictionary<string, object> jsonInfo = (Dictionary<string, object>)Json.Deserialize(jsonString);
            // GoogleIabChecker sends mDeveloperPayload and mToken to the server and matches the
            // reply's OrderId against mDeveloperPayload.
            Purchase instance = new Purchase()
            {
                mSku = (string)jsonInfo["productId"],
                mDeveloperPayload = (string)jsonInfo["developerPayload"],
                mToken = (string)jsonInfo["token"]
            };
            Debug.Log("Purchase CreateFromJson:" + jsonString);
            return instance;
        }
    }
}
