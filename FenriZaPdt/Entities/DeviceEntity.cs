/*
 * Holds a device's skin id and grid size. The constructor sets RequestSkins from IsCurrentSkin,
 * which returns false, so each new instance starts with RequestSkins true.
 */
namespace FenriZa.Pdt.Entities
{
    public class DeviceEntity
    {
        private int m_SkinId;
        private int m_GridColumns;
        private int m_GridRows;
        private bool m_RequestSkins;

        public DeviceEntity(int skinId)
        {
            this.SkinId = skinId;
            this.RequestSkins = !this.IsCurrentSkin();
        }

        /// <summary>
        /// SkinId and RequestSkins can only be set inside this assembly, while the grid sizes are
        /// publicly settable.
        /// </summary>
        public int SkinId { get => m_SkinId; internal set => m_SkinId = value; }
        public int GridColumns { get => m_GridColumns; set => m_GridColumns = value; }
        public int GridRows { get => m_GridRows; set => m_GridRows = value; }


        public bool RequestSkins { get => m_RequestSkins; internal set => m_RequestSkins = value; }
        private bool IsCurrentSkin()
        {
            return false;
        }
    }
}
