/*
 * Realm embedded object whose IdSala, Sala and Ordine values are stored under the field names
 * given by each MapTo attribute.
 */
using Realms;

namespace ClubManagerPRO.Models;

public partial class Room : IEmbeddedObject
{        
    [MapTo("IdSala")]
    public int IdSala { get; set; }
    [MapTo("Sala")]
    public string Sala { get; set; }

    [MapTo("Ordine")]
    public int Ordine { get; set; }
}
