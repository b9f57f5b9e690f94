/*
 * Data-only record; SalePrice is an array, while Type, Quality and EffectVale are single ints.
 */
using System;

namespace com.model.bean.game.spec
{
    public class IProp
    {
        public string Id { get; set; }
        public string Icon { get; set; }
        public int Type { get; set; }
        public int Quality { get; set; }
        public int[] SalePrice { get; set; }
        public int EffectVale { get; set; }
    }
}
