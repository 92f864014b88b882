/*
 * Change kinds as bit flags. Each member is a distinct power of two from 1 to 8388608, which is
 * two to the 23rd, so values combine with bitwise OR; for example, Delete combined with ChangeName
 * gives 3. The long underlying type leaves bits 24 to 63 free for new members.
 */
using System;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.Public
{
    [Flags()]
    public enum RefreshMode : long
    {
        Delete = 1,
        ChangeName = 2,
        ChangeContainer = 4,
        ChangeStereoProperty = 8,
        ChangeLabel = 16,
        ChangeSpecification = 32,
        ChangeContent = 64,
        ChangeImportedProfiles = 128,
        Command = 256,
        ChangeLock = 512,
        ChangeStereoM2Attribute = 1024,
        Content = 2048,
        Create = 4096,
        ChangeOrder = 8192,
        ChangePicture = 16384,
        AddDiagramGraphic = 32768,
        ChangeDisplayLanguages = 65536,
        ChangeDisplayLanguageText = 131072,
        ChangeReferences = 262144,
        ChangeAnnotations = 524288,
        ChangeApplicationConfiguration = 1048576,
        ChangeStereotype = 2097152,
        ChangeState = 4194304,
        ChangeProperty = 8388608,
    }
}
