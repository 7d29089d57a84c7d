namespace FruitGarden
{
    /// <summary>A call to the Android plugin or its answer, as JSON.</summary>
    public class SDKData
    {
        public int ID;
        public int intValue;
        public string stringValue;
    }

    public class MsgInfo
    {
        public int ID;
        public object data;

        public MsgInfo(int id, object data)
        {
            ID = id;
            this.data = data;
        }
    }

    public static class SDKEvents
    {
        public const int OnADRefresh = 10;
        public const int OnSingleADPlayed = 11;
    }
}
