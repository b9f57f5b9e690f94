using System;
using System.Collections.Generic;

namespace FennoDex.Action
{
    /// <summary>
    /// The actions of an ActionProcessor, as set in the inspector.
    /// </summary>
    [Serializable]
    public class ActionCollection
    {
        public List<ActionCollectionItem> Param = new List<ActionCollectionItem>();
    }
}
