/*
 * Class with no members; instances carry no data.
 */
namespace Common.Files.Models.LuminarProject
{
    public class LuminarDeserializeSpecific
    {
    }
}
