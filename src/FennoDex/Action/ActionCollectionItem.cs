/*
 * One entry of an ActionCollection's Param list, holding a single action.
 */
using System;

namespace FennoDex.Action
{
    [Serializable]
    public class ActionCollectionItem
    {
        public AbstractAction Action;
    }
}
