/*
 * Price and Refresh are independent int arrays with no enforced lengths.
 */
namespace com.model.bean.game.spec
{
    public class IShopPrice
    {
        public string Id { get; set; }
        public int[] Price { get; set; }
        public int[] Refresh { get; set; }
    }
}
