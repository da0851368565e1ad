/*
 * Protobuf-net contract with one repeated field, taskInfos under tag 1, held in a get-only list
 * that is never null. Deserialization appends to that list, and an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SAddNewTaskMsg411")]
  [Serializable]
  public class SAddNewTaskMsg411 : IExtensible
  {
    private readonly List<TaskInfo> _taskInfos = new List<TaskInfo>();
    private IExtension extensionObject;

    [ProtoMember(1, Name = @"taskInfos", DataFormat = DataFormat.Default)]
    public List<TaskInfo> taskInfos
    {
      get { return _taskInfos; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
