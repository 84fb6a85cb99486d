/*
 * Subclass of AIR with no members of its own, used as its DTO.
 */
namespace Entities.DTO
{
    public class AIRDTO : AIR
    {
    }
}
