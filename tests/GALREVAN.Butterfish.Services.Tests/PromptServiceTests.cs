/*
 * Tests the prompt service end to end on EF Core's InMemory provider, as Wiring sets it up. xUnit
 * makes a new instance of the class for each test, so the scope, application id and actor id are
 * new every time, and Dispose ends the scope afterwards. The tests show that prompts are stored as
 * BaseCategories rows with the Description encrypted, are seen only under their own application,
 * and come back decrypted.
 */
using GALREVAN.BaseService.DB;
using GALREVAN.BaseService.Entities;
using GALREVAN.Butterfish.Services.Helpers;
using GALREVAN.Butterfish.Services.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Butterfish.Services.Tests;

public class PromptServiceTests : IDisposable
{
    /// <summary>
    /// Wiring gives every call its own database name, so no test sees rows written by another.
    /// </summary>
    private readonly IServiceScope _scope = Wiring.Build();
    private readonly Guid _applicationId = Guid.NewGuid();
    private readonly Guid _actorId = Guid.NewGuid();
    private IPromptService Prompts => _scope.ServiceProvider.GetRequiredService<IPromptService>();

    public void Dispose() => _scope.Dispose();

    /// <summary>
    /// Name and Description are derived from the code, so "a" gives "Prompt a" and "Text of a";
    /// later asserts compare against these texts.
    /// </summary>
    private static PromptModel Prompt(string code, int order = 0, bool isActive = true) =>
        new() { Code = code, Name = "Prompt " + code, Description = "Text of " + code, Order = order, IsActive = isActive };

    /// <summary>
    /// Tests index this list as if it keeps the order of the arguments, so saved[0] is the first
    /// prompt passed.
    /// </summary>
    private async Task<List<PromptModel>> Save(params PromptModel[] prompts) =>
        (await Prompts.SaveAsync(_applicationId, prompts, _actorId)).ToList();

    [Fact]
    public async Task SaveStoresTheDescriptionEncryptedAndFindGivesItBackPlain()
    {
        var prompt = Prompt("vi");
        // The Vietnamese and Chinese text checks that characters outside ASCII survive encryption
        // and decryption.
        prompt.Description = "Xin chào, thế giới! 你好";
        var saved = (await Save(prompt)).Single();

        Assert.NotEqual(Guid.Empty, saved.Id);
        Assert.Equal(prompt.Description, (await Prompts.FindAsync(_applicationId, saved.Id)).Description);
        Assert.Equal(prompt.Description, (await Prompts.FindByCodeAsync(_applicationId, "vi")).Description);
        // AsNoTracking builds the row from the stored values rather than handing back an instance
        // the context already tracks, and SingleAsync requires that only this one row exists.
        var row = await _scope.ServiceProvider.GetRequiredService<BaseServiceDbContext>().BaseCategories
            .AsNoTracking().SingleAsync();
        Assert.NotEqual(prompt.Description, row.Description);
    }

    [Fact]
    public async Task PromptsStoredEarlierUnderThePromptTypeKeyAreFound()
    {
        var dbContext = _scope.ServiceProvider.GetRequiredService<BaseServiceDbContext>();
        // The row is written straight to the context, with the Type and the encryption the service
        // is expected to use, so finding it below shows the service reads rows stored that way.
        dbContext.BaseCategories.Add(new BaseCategoryEntity
        {
            Id = Guid.NewGuid(), ApplicationId = _applicationId, Type = "SonDoPrompts", Code = "old",
            Name = "Old", Description = UnicodeEncryptor.Encrypt("Stored earlier"), IsActive = true
        });
        await dbContext.SaveChangesAsync();

        Assert.Equal("Stored earlier", (await Prompts.FindByCodeAsync(_applicationId, "old")).Description);
        Assert.Equal("old", Assert.Single(await Prompts.ListAllAsync(_applicationId)).Code);
    }

    [Fact]
    public async Task SavingAnEditedPromptUpdatesItInPlace()
    {
        var saved = (await Save(Prompt("a"))).Single();
        saved.Description = "Edited";

        // The returned model still holds its Id, so saving it again must change the stored row;
        // Single on the listing below shows no second row was added.
        var edited = (await Save(saved)).Single();

        Assert.Equal(saved.Id, edited.Id);
        var all = (await Prompts.ListAllAsync(_applicationId)).ToList();
        Assert.Equal("Edited", Assert.Single(all).Description);
    }

    [Fact]
    public async Task UnknownIdsAndOtherApplicationsGiveNothing()
    {
        var saved = (await Save(Prompt("a"))).Single();
        var otherApplicationId = Guid.NewGuid();

        // Unknown ids and codes give null rather than throwing, and a prompt saved under one
        // application is not seen under another.
        Assert.Null(await Prompts.FindAsync(_applicationId, Guid.NewGuid()));
        Assert.Null(await Prompts.FindByCodeAsync(_applicationId, "none"));
        Assert.Null(await Prompts.DeleteAsync(_applicationId, Guid.NewGuid(), _actorId));
        Assert.Null(await Prompts.FindAsync(otherApplicationId, saved.Id));
        Assert.Empty(await Prompts.ListAllAsync(otherApplicationId));
    }

    [Fact]
    public async Task ListAllLeavesOutInactivePromptsOnlyWhenAsked()
    {
        // Order values 1 to 3 set the listing order; only "b" is inactive.
        await Save(Prompt("a", 1), Prompt("b", 2, isActive: false), Prompt("c", 3));

        // Listing with no flag or with true keeps the inactive "b"; only false leaves it out.
        Assert.Equal(new[] { "a", "b", "c" }, (await Prompts.ListAllAsync(_applicationId)).Select(x => x.Code));
        Assert.Equal(3, (await Prompts.ListAllAsync(_applicationId, true)).Count());
        Assert.Equal(new[] { "a", "c" }, (await Prompts.ListAllAsync(_applicationId, false)).Select(x => x.Code));
    }

    [Fact]
    public async Task ListByIdsAndCodesGiveOnlyTheMatches()
    {
        var saved = await Save(Prompt("a", 1), Prompt("b", 2), Prompt("c", 3));

        // The unknown Guid in the list is skipped without an error.
        var byIds = await Prompts.ListByIdsAsync(_applicationId, new[] { saved[0].Id, saved[2].Id, Guid.NewGuid() });
        Assert.Equal(new[] { "a", "c" }, byIds.Select(x => x.Code));
        // "B" finds nothing in this setup, so the codes are matched by case, and the results come
        // back with their Description decrypted.
        var byCodes = await Prompts.ListByCodesAsync(_applicationId, new[] { "a", "B", "c" });
        Assert.Equal(new[] { "Text of a", "Text of c" }, byCodes.Select(x => x.Description));
    }

    [Fact]
    public async Task GetAllPagesAndFilters()
    {
        await Save(Prompt("a", 1), Prompt("b", 2, isActive: false), Prompt("c", 3), Prompt("d", 4), Prompt("e", 5));

        // Page 2 with size 2 skips (2 - 1) * 2 = 2 prompts in Order, giving c and d, while
        // TotalRecords counts all 5 matches, not just the page.
        var page = await Prompts.GetAllAsync(_applicationId, new BasePromptQueryModel { CurrentPage = 2, PageSize = 2 });
        Assert.Equal((5, 2), (page.TotalRecords, page.CurrentPage));
        Assert.Equal(new[] { "c", "d" }, page.Content.Select(x => x.Code));

        // IsActive = true leaves out b, so 4 match; with CurrentPage unset, the first 3 of them
        // come back.
        var active = await Prompts.GetAllAsync(_applicationId, new BasePromptQueryModel { IsActive = true, PageSize = 3 });
        Assert.Equal(4, active.TotalRecords);
        Assert.Equal(new[] { "a", "c", "d" }, active.Content.Select(x => x.Code));

        // No prompt has a parent or the Published status, so both filters match nothing.
        var byParent = await Prompts.GetAllAsync(_applicationId, new BasePromptQueryModel { ParentId = Guid.NewGuid() });
        Assert.Equal(0, byParent.TotalRecords);
        var byStatus = await Prompts.GetAllAsync(_applicationId,
            new BasePromptQueryModel { StatusObj = BaseService.Entities.Enums.StatusEnums.Published });
        Assert.Equal(0, byStatus.TotalRecords);
    }

    [Fact]
    public async Task DeleteRemovesOneOrManyAndReturnsThem()
    {
        var saved = await Save(Prompt("a", 1), Prompt("b", 2), Prompt("c", 3));

        // The deleted prompt is returned with its Description decrypted.
        Assert.Equal("Text of a", (await Prompts.DeleteAsync(_applicationId, saved[0].Id, _actorId)).Description);
        var deleted = await Prompts.DeleteManyAsync(_applicationId, new[] { saved[1].Id, saved[2].Id }, _actorId);

        // The codes are sorted first, so the test does not depend on the order in which
        // DeleteManyAsync returns them.
        Assert.Equal(new[] { "b", "c" }, deleted.Select(x => x.Code).Order());
        Assert.Empty(await Prompts.ListAllAsync(_applicationId));
    }

    [Fact]
    public async Task CodeIsAvailableWhenFreeOrHeldByThePromptItself()
    {
        var saved = await Save(Prompt("a"), Prompt("b"));

        // A null id stands for a new prompt: a free code is available, one already held is not,
        // and a prompt's own code stays available to it.
        Assert.True(await Prompts.IsCodeAvailable(_applicationId, null, "free"));
        Assert.True(await Prompts.IsCodeAvailable(_applicationId, saved[0].Id, "a"));
        Assert.False(await Prompts.IsCodeAvailable(_applicationId, saved[1].Id, "a"));
        Assert.False(await Prompts.IsCodeAvailable(_applicationId, null, "a"));
    }
}
