/*
 * Groups style items under a numeric id. The list starts empty and the setters are internal, but
 * callers can still add or remove items through the returned list.
 */
using System.Collections.Generic;

namespace FenriZa.Pdt.Entities
{
    public class StyleEntity
    {
        private int m_StyleId;
        private List<StyleItemEntity> m_StyleItems;

        public  StyleEntity(int styleId)
        {
            StyleId = styleId;
            StyleItems = new List<StyleItemEntity>();
        }

        public int StyleId
        {
            get { return m_StyleId; }
            internal set { m_StyleId = value; }
        }

        public List<StyleItemEntity> StyleItems
        {
            get { return m_StyleItems; }
            internal set { m_StyleItems = value; }
        }
    }
}
