/*
 * Holds a single string property, fed_nome, which stays null until set.
 */
namespace ESPORT.DataModel
{
    public partial class olifederacoes
    {
        public string fed_nome { get; set; }
    }
}
