/*
 * Three move choices: root, node, or NotMove; values 0 to 2.
 */
namespace ElraNix.DataNotConfuser
{
    public enum OperationType
    {
        MoveRoot,
        MoveNode,
        NotMove
    }
}
