/*
 * Separator characters shared by the message code; ServerMessageHelper joins message fields with
 * DataSeparator.
 */
namespace FenriZa.Pdt
{
    public class Constants
    {

        public const char DataSeparator = '|';
        public const char ContentsSeparator = '^';
        public const char ItemSeparator = '`';
        public const char SegmentSeparator = '~';
        public const char SegmentListSeparator = '#';

    }
}
