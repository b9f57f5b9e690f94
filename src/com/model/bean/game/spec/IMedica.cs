/*
 * Data-only record; SalePrice is an int array rather than a single value, and nothing here fixes
 * its length.
 */
using System;

namespace com.model.bean.game.spec
{
    public class IMedica
    {
        public string Id { get; set; }
        public string Icon { get; set; }
        public int Type { get; set; }
        public int Level { get; set; }
        public int Vault { get; set; }
        public int EffectId { get; set; }
        public int[] SalePrice { get; set; }
    }
}
