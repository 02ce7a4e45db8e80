/*
 * News item: a Communication with an integer IdNews added.
 */
namespace ClubManagerPRO.Models;
public partial class News : Communication
{
    public int IdNews { get; set; }
}
