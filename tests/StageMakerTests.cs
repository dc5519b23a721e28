/*
 * Tests the stage generator in two ways. StageMaker runs the whole process for one id, and its
 * printed JSON, parsed with LitJson, is checked against the board's rules. FinalState and
 * FixStartOuterMonsterPosState run alone on small boards built with BoardWith and Monster, and
 * each changes the board or the Context it is given. The assembly attribute runs every test in the
 * assembly one at a time, which GameTests.Output's swap of Console.Out needs.
 */
using System;
using System.Linq;
using LitJson;
using MonsterSandwichStageMaker.Monsters;
using MonsterSandwichStageMaker.States;
using MonsterSandwichStageMaker.System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StageMakerTests
{
    /// <summary>
    /// Builds an empty row by column board and puts each node at the position it carries.
    /// </summary>
    static BoardManager BoardWith(int row, int column, params Node[] nodes)
    {
        var board = new BoardManager(row, column);
        foreach (var node in nodes) {
            board.PutNodeAt(node, false);
        }
        return board;
    }

    static Node Monster(MonsterType type, int row, int column)
    {
        return Node.CreateNode(NodeType.InnerMonster, new MonsterInfo(type), new BoardPos(row, column));
    }

    [Fact]
    public void MakesAStageThatKeepsTheBoardsRules()
    {
        var stageMaker = new StageMaker(7);
        // The cast selects the Run overload that takes a GridItemType array.
        stageMaker.Run((GridItemType[])null);

        var stage = JsonMapper.ToObject(GameTests.Output(() => stageMaker.ShowJson()));
        int row = (int)stage["row"], column = (int)stage["column"];
        Func<JsonData, bool> inBoard = pos => (int)pos["row"] >= 0 && (int)pos["row"] < row && (int)pos["column"] >= 0 && (int)pos["column"] < column;
        Assert.Equal(7, (int)stage["id"]);
        Assert.Equal(row * column, stage["types"].Count);
        Assert.Equal(8, stage["pieces"].Count);
        // The eight counts in pieces must add up to at least one and must equal max.
        int pieces = Enumerable.Range(0, 8).Sum(i => (int)stage["pieces"][i]);
        Assert.True(pieces >= 1);
        Assert.Equal(pieces, (int)stage["max"]);
        Assert.True(stage["targets"].Count >= 1);
        Assert.All(Enumerable.Range(0, stage["targets"].Count), i => Assert.True(inBoard(stage["targets"][i])));
        Assert.True(inBoard(stage["hint"]));
        // types is row-major, so a hint at row 1, column 1 of a 2-column board is index 1 * 2 + 1
        // = 3. That cell must have type 0.
        int hint = (int)stage["hint"]["row"] * column + (int)stage["hint"]["column"];
        Assert.Equal(0, (int)stage["types"][hint]);
    }

    [Fact]
    public void StageItemsLandOnFreeCellsAndTheRestAreDropped()
    {
        var board = BoardWith(2, 2, Monster(MonsterType.B1, 0, 0), Monster(MonsterType.B1, 0, 1));
        var items = new[] { GridItemType.ItemKey, GridItemType.Obstacle, GridItemType.ItemEgg };

        // Only (1, 0) and (1, 1) are free, so two of the three items land and ItemEgg is the one
        // dropped. The types are sorted because the test does not check which cell gets which
        // item.
        new FinalState().Execute(new Config(items), new Context(), board);

        Assert.Equal(MonsterType.B1, board.nodes[0, 0].monster.type);
        Assert.Equal(MonsterType.B1, board.nodes[0, 1].monster.type);
        var placed = new[] { board.nodes[1, 0].type, board.nodes[1, 1].type };
        Assert.Equal(new[] { NodeType.Obstacle, NodeType.ItemKey }, placed.OrderBy(x => x));
    }

    [Fact]
    public void AMonsterThatAppearedOnceGetsAnotherBesideTheOppositeColour()
    {
        var board = BoardWith(3, 3, Monster(MonsterType.R1, 1, 1), Monster(MonsterType.R1, 0, 0), Monster(MonsterType.B1, 2, 1), Monster(MonsterType.B1, 2, 0));
        board.nodes[0, 2].type = NodeType.Obstacle;
        board.PutNodeAt(Monster(MonsterType.B3, 0, 1), false);

        new FinalState().Execute(new Config(null), new Context(), board);

        // B3 moves diagonally, so its extra lands orthogonally beside a red monster: (1, 0) or (1, 2).
        Assert.Equal(2, board.appearedCount[MonsterType.B3]);
        // Exactly one of the two cells gains a monster, and that monster is another B3.
        var added = new[] { board.nodes[1, 0], board.nodes[1, 2] }.Where(x => x.monster != null).ToList();
        Assert.Equal(MonsterType.B3, Assert.Single(added).monster.type);
    }

    [Theory]
    [InlineData("obstacle")]
    [InlineData("crosshair")]
    [InlineData("rock")]
    [InlineData("item")]
    public void BranchesStopAtTheEdgeAndAtWhatBlocksThem(string blocker)
    {
        // Monsters don't stop a branch, but they leave (0, 0) and (0, 4) for the start; (0, 4) has
        // no branch, so the start is tried again until it is (0, 0).
        var board = new BoardManager(1, 5);
        // Skipping the first and last cells marks columns 1 to 3 as monsters.
        foreach (var node in board.nodes.Cast<Node>().Skip(1).SkipLast(1)) {
            node.type = NodeType.InnerMonster;
        }
        // Each case puts its blocker on column 3, so the branch from (0, 0) covers columns 1 and
        // 2, and its only end candidate is column 2.
        var blocked = board.nodes[0, 3];
        if (blocker == "obstacle") blocked.type = NodeType.Obstacle;
        if (blocker == "crosshair") blocked.hasCrosshair = true;
        if (blocker == "rock") blocked.hasFallenRock = true;
        if (blocker == "item") blocked.type = NodeType.ItemKey;
        var context = new Context { outerMonsterType = MonsterType.B1 };

        new FixStartOuterMonsterPosState().Execute(new Config(null), context, board);

        Assert.Equal(0, context.startOuterMonsterPos.columnIdx);
        var branch = Assert.Single(context.candidateBranches);
        Assert.Equal(new[] { 1, 2 }, branch.nodes.Select(x => x.pos.columnIdx));
        Assert.Equal(2, Assert.Single(branch.endOuterMonsterCandidateNodes).pos.columnIdx);
    }

    [Fact]
    public void TheStartMonsterFailsOnABoardWithNoEmptyCell()
    {
        var board = new BoardManager(2, 2);
        foreach (var node in board.nodes) {
            node.type = NodeType.Obstacle;
        }

        // When every cell is an obstacle there is nowhere to start, and the thrown message says
        // so.
        var error = Assert.Throws<Exception>(() => new FixStartOuterMonsterPosState().Execute(new Config(null), new Context(), board));
        Assert.Contains("start outer monster", error.Message);
    }

    [Fact]
    public void MonsterInfoGivesDirectionsAndColours()
    {
        // Vectors are row and column pairs. R2 moves up, right, down and left, B3 moves only
        // diagonally, and R4 moves in all eight directions. An undefined type value throws.
        Assert.Equal(new[,] { { -1, 0 }, { 0, 1 }, { 1, 0 }, { 0, -1 } }, new MonsterInfo(MonsterType.R2).GetGridSearchVectors());
        Assert.Equal(new[,] { { -1, -1 }, { 1, 1 }, { 1, -1 }, { -1, 1 } }, MonsterInfo.GetGridSearchVectors(MonsterType.B3));
        Assert.Equal(8, MonsterInfo.GetGridSearchVectors(MonsterType.R4).GetLength(0));
        Assert.Equal(MonsterColor.Blue, MonsterInfo.GetColor(MonsterType.B4));
        Assert.Equal(MonsterColor.Red, MonsterInfo.GetColor(MonsterType.R1));
        Assert.Equal(MonsterColor.Blue, MonsterInfo.GetOppositeColor(MonsterColor.Red));
        Assert.Throws<InvalidOperationException>(() => MonsterInfo.GetGridSearchVectors((MonsterType)99));
    }
}
