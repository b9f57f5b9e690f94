using System.Collections.Generic;
using com.fennodex.framework.message.common;
using com.message.thrift.battle;
using com.model.thrift.game;
using FennoDex.Util;
using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

public class ThriftMessageTests
{
    internal static byte[] Serialize(TBase data)
    {
        using (TMemoryBuffer stream = new TMemoryBuffer())
        {
            data.Write(new TBinaryProtocol(stream));
            return stream.GetBuffer();
        }
    }

    [Fact]
    public void MessageInContainerComesBackThroughMessageUtil()
    {
        MFinishBattle msg = new MFinishBattle();
        msg.OpType = MFinishBattleConstants.COMBAT_SUCCESSED;
        msg.LevelId = "lv-1-1-1";
        msg.StartTime = 1700000000000L;
        msg.TeamHpMap = new Dictionary<string, double> { { "hero-a", 0.75 }, { "hero-b", 0 } };
        DHero hero = new DHero();
        hero.Id_I = "h1";
        hero.AwakenSkillOpenLv = new List<int> { 3, 5 };
        hero.Materials = new Dictionary<string, int> { { "gold", 120 } };
        msg.ResHeroList = new List<DHero> { hero };

        // As HttpTransport posts it: the message's bytes in a wrapper named by its type, in one container.
        CommonThriftContainer container = new CommonThriftContainer();
        container.Data = new List<MessageWrapper>();
        container.Parameters = new Dictionary<string, string> { { "code", "200" } };
        container.TimeStamp = 42;
        MessageWrapper wrapper = new MessageWrapper();
        wrapper.MsgTypeName = msg.GetType().FullName;
        wrapper.MsgBody = Serialize(msg);
        container.Data.Add(wrapper);
        byte[] bytes = Serialize(container);

        // As HttpTransport reads a reply.
        CommonThriftContainer res = new CommonThriftContainer();
        res.Read(new TBinaryProtocol(new TMemoryBuffer(bytes)));
        Assert.Equal(42, res.TimeStamp);
        Assert.Equal("200", res.Parameters["code"]);
        MFinishBattle back = MessageUtil.getMessageData(res.Data[0]) as MFinishBattle;

        Assert.Equal(MFinishBattleConstants.COMBAT_SUCCESSED, back.OpType);
        Assert.Equal("lv-1-1-1", back.LevelId);
        Assert.Equal(1700000000000L, back.StartTime);
        Assert.Equal(msg.TeamHpMap, back.TeamHpMap);
        Assert.Null(back.Award);
        Assert.Equal("h1", back.ResHeroList[0].Id_I);
        Assert.Equal(new List<int> { 3, 5 }, back.ResHeroList[0].AwakenSkillOpenLv);
        Assert.Equal(120, back.ResHeroList[0].Materials["gold"]);
    }

    [Fact]
    public void StructReadsPastAFieldItDoesNotKnow()
    {
        // A DTask from a newer peer: field 9, a list of structs, is unknown to DTask and sits between known ones.
        TMemoryBuffer buf = new TMemoryBuffer();
        TProtocol p = new TBinaryProtocol(buf);
        p.WriteStructBegin(new TStruct("DTask"));
        p.WriteFieldBegin(new TField { Name = "id_I", Type = TType.String, ID = 1 });
        p.WriteString("task-1");
        p.WriteFieldEnd();
        p.WriteFieldBegin(new TField { Name = "extra", Type = TType.List, ID = 9 });
        p.WriteListBegin(new TList(TType.Struct, 1));
        DHero hero = new DHero();
        hero.Materials = new Dictionary<string, int> { { "gold", 1 } };
        hero.Write(p);
        p.WriteListEnd();
        p.WriteFieldEnd();
        p.WriteFieldBegin(new TField { Name = "state", Type = TType.I32, ID = 3 });
        p.WriteI32(3);
        p.WriteFieldEnd();
        p.WriteFieldStop();
        p.WriteStructEnd();

        DTask task = new DTask();
        task.Read(new TBinaryProtocol(new TMemoryBuffer(buf.GetBuffer())));

        Assert.Equal("task-1", task.Id_I);
        Assert.Equal(3, task.State);
        Assert.False(task.__isset.refId);
    }
}
