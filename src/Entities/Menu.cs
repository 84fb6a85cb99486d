/*
 * Menu entry with two URL fields and an optional Padre code, keyed by Codigo.
 */
namespace Entities
{
    public class Menu
    {
        public short Codigo { get; set; }
        public string Url { get; set; }
        public string UrlChild { get; set; }
        public short? Padre { get; set; }
    }
}
