/*
 * An immutable pair of a BlockTypeDiscriminator tag and an untyped object value, both set once by
 * the constructor.
 */
namespace Aura.Models.DTO.Engine;

public class PPBlockDTO

{
    public BlockTypeDiscriminator BlockTypeDiscriminator { get; }
    public object Value { get; }

    public PPBlockDTO(BlockTypeDiscriminator blockTypeDiscriminator, object value)
    {
        BlockTypeDiscriminator = blockTypeDiscriminator;
        Value = value;
    }
}
