// Stand-in for the card reader and its vendor's SDK, which can't be had here: the card "in the
// reader" is card.json in the working directory, and no such file means no card.
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;

namespace myKad
{
    public class MYKadData
    {
        public string IC;
        public string Name;
        public string DOB;
        public string Address;
        public byte[] fullImage;
    }

    public static class wyTechSDK
    {
        public static MYKadData readMyKad(bool withPhoto, string dobFormat)
        {
            if (!File.Exists("card.json"))
                return null;
            MYKadData card = JsonConvert.DeserializeObject<MYKadData>(File.ReadAllText("card.json"));
            if (!withPhoto)
                card.fullImage = null;
            card.DOB = DateTime.Parse(card.DOB, CultureInfo.InvariantCulture).ToString(dobFormat, CultureInfo.InvariantCulture);
            return card;
        }
    }
}
