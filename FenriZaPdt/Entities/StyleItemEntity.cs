/*
 * Pairs a style name with an untyped value, which readers must cast themselves.
 */
namespace FenriZa.Pdt.Entities
{
    public class StyleItemEntity
    {
        private string m_Name;
        private object m_Value;

        public string Name { get => m_Name; set => m_Name = value; }
        public object Value { get => m_Value; set => m_Value = value; }
    }
}
