namespace Hoops.Data
{
    public class FruitData
    {
        public int No;
        public string Index;
        /// <summary>
        /// Price in coins.
        /// </summary>
        public int Value;
        /// <summary>
        /// Score for each fruit taken in a round.
        /// </summary>
        public int AddValue;

        public string ImgPath
        {
            get { return "Fruit/" + Index; }
        }
    }
}
